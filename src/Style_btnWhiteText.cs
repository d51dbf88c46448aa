/*
 * Formats a label as centered, single-line white text with a black outline drawn in eight
 * directions, offset by one unit, and always kept crisp.
 */
using UnityEngine;

/// <summary>
/// White style for buttons with black outline.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style White Btn Text")]
public class Style_btnWhiteText : TORVOROLabelFormatScript {
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.white;
        tvLabel.alignment = NGUIText.Alignment.Center;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.Outline8;
        tvLabel.effectColor = Color.black;
        tvLabel.effectDistance = Vector2.one;
        tvLabel.maxLineCount = 1;
    }
}

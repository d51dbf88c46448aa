/*
 * Formats a label like the white button style, centered on one line with a black eight-direction
 * outline, but colored with DefaultValues.ORANGE.
 */
using UnityEngine;

/// <summary>
/// Style yellow for buttons with black outline.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Yellow Btn Text")]
public class Style_btnYellowText : TORVOROLabelFormatScript {
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = DefaultValues.ORANGE;
        tvLabel.alignment = NGUIText.Alignment.Center;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.Outline8;
        tvLabel.effectColor = Color.black;
        tvLabel.effectDistance = Vector2.one;
        tvLabel.maxLineCount = 1;
    }
}

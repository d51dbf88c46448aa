/*
 * Formats a label as centered, single-line white text at font size 18 with a black eight-direction
 * outline one unit wide, always kept crisp.
 */
using UnityEngine;

/// <summary>
/// Counter style with black outline.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Black Counter")]
public class Style_counterText : TORVOROLabelFormatScript {
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.white;
        tvLabel.alignment = NGUIText.Alignment.Center;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.Outline8;
        tvLabel.effectColor = Color.black;
        tvLabel.effectDistance = Vector2.one;
        tvLabel.fontSize = 18;
        tvLabel.maxLineCount = 1;
    }
}

/*
 * Formats a label as a centered, single-line DefaultValues.ORANGE title at font size 26 with a
 * black shadow instead of an outline.
 */
using UnityEngine;

/// <summary>
/// Header style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Panel Title Text")]
public class Style_panelTitle : TORVOROLabelFormatScript {
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = DefaultValues.ORANGE;
        tvLabel.alignment = NGUIText.Alignment.Center;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.Shadow;
        tvLabel.effectColor = Color.black;
        tvLabel.effectDistance = Vector2.one;
        tvLabel.fontSize = 26;
        tvLabel.maxLineCount = 1;
    }
}

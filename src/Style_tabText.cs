/*
 * Formats a label as centered, single-line white text at font size 20 with a black eight-direction
 * outline one unit wide.
 */
using UnityEngine;

/// <summary>
/// Tab text style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Tab Text")]
public class Style_tabText : TORVOROLabelFormatScript
{
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.white;
        tvLabel.alignment = NGUIText.Alignment.Center;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.Outline8;
        tvLabel.effectColor = Color.black;
        tvLabel.effectDistance = Vector2.one;
        tvLabel.fontSize = 20;
        tvLabel.maxLineCount = 1;
    }
}

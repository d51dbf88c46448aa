/*
 * Formats a label as plain green text with no outline or shadow, kept crisp at all times when NGUI
 * shrinks it.
 */
using UnityEngine;

/// <summary>
/// Green text style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Green Text")]
public class Style_greenText : TORVOROLabelFormatScript
{
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.green;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.None;
    }
}

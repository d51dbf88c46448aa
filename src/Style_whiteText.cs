/*
 * Formats a label as plain white text with no outline or shadow, kept crisp at all times when NGUI
 * shrinks it.
 */
using UnityEngine;

/// <summary>
/// White text style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style White Text")]
public class Style_whiteText : TORVOROLabelFormatScript
{
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.white;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.None;
    }
}

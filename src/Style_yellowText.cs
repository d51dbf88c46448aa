/*
 * Formats a label as plain DefaultValues.ORANGE text with no outline or shadow, kept crisp at all
 * times when NGUI shrinks it.
 */
using UnityEngine;

/// <summary>
/// Yellow text style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Yellow Text")]
public class Style_yellowText : TORVOROLabelFormatScript
{
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = DefaultValues.ORANGE;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.None;
    }
}

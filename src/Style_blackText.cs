/*
 * Formats a label as plain black text with no outline or shadow, kept crisp at all times when NGUI
 * shrinks it.
 */
using UnityEngine;

/// <summary>
/// Black text style script.
/// </summary>
[AddComponentMenu("TORVORO/UILabel With Style Black Text")]
public class Style_blackText : TORVOROLabelFormatScript
{
    public override void formatLabelAs(UILabel tvLabel)
    {
        tvLabel.color = Color.black;
        tvLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        tvLabel.effectStyle = UILabel.Effect.None;
    }
}

using UnityEngine;

/// <summary>
/// Applies a text style to the UILabel it sits on, when it wakes up.
/// </summary>
public abstract class TORVOROLabelFormatScript : MonoBehaviour
{
    void Awake()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            formatLabelAs(label);
        }
    }

    public abstract void formatLabelAs(UILabel label);
}

using UnityEngine;

/// <summary>
/// Checked only once in Awake, so later changes to TORVOROConst.isRelease do not hide or show the
/// object.
/// </summary>
public class TORVOROHideButtonScript : MonoBehaviour {
    public bool hideInRelease = false;
    public bool hideInIOS = false;
    public bool hideInAndroid = false;
    public bool hideInEditor = false;

    void Awake()
    {
        if (hideInRelease)
        {
            if (TORVOROConst.isRelease)
            {
                gameObject.SetActive(false);
            }
        }

#if UNITY_ANDROID && !UNITY_EDITOR
        if (hideInAndroid)
        {
            gameObject.SetActive(false);
        }
#endif
    }
}

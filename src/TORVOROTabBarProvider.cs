using UnityEngine;

/// <summary>
/// The strip of tab buttons on a tabbed panel's prefab (UserTabBarProvider); the panel itself
/// switches its tabs in openTab.
/// </summary>
public class TORVOROTabBarProvider : MonoBehaviour
{
}

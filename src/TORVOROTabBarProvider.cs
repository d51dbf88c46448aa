using UnityEngine;

/// <summary>
/// The strip of tab buttons of a panel: marks the selected tab when the panel opens one.
/// </summary>
public class TORVOROTabBarProvider : MonoBehaviour
{
    public GameObject[] selectedTabMarks;

    public void selectTab(int tab)
    {
        for (int i = 0; i < selectedTabMarks.Length; i++)
        {
            if (selectedTabMarks[i] != null)
            {
                selectedTabMarks[i].SetActive(i == tab);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Prefab contents for the Finish jobs (see Prefabs).
/// </summary>
public static class FinishPrefabs
{
    /// <summary>
    /// The boss cage of the dig scene: the boss's start point and the stones' drop line sit on its
    /// platform, which the cage's Awake has moved to the arena floor (the boss one field above
    /// it, the stones under the arena's roof 12 fields up).
    /// </summary>
    public static void PlaceBossCage(BossCageController cage)
    {
        cage.bossStartPos.SetParent(cage.bossPlatform.transform, false);
        cage.bossStartPos.localPosition = new Vector3(5, 1, 0);
        cage.fallingStoneStartPos.SetParent(cage.bossPlatform.transform, false);
        cage.fallingStoneStartPos.localPosition = new Vector3(0, 12, 0);
    }
}

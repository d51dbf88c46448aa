using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the Finish jobs (see Prefabs).
/// </summary>
public static class FinishPrefabs
{
    public static void Register()
    {
    }
}

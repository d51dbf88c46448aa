using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the Around jobs (see Prefabs).
/// </summary>
public static class AroundPrefabs
{
    public static void Register()
    {
    }
}

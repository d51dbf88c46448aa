using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the Shop jobs (see Prefabs).
/// </summary>
public static class ShopPrefabs
{
    public static void Register()
    {
    }
}

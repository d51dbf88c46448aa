/// <summary>
/// Game worlds; the value selects "Digger2 - World&lt;N&gt;", the boss prefab and the world name key.
/// Only ice is playable.
/// </summary>
public enum World : byte
{
    ice = 0,
    cloud = 1,
    earth = 2
}

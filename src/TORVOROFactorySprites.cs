using UnityEngine;

/// <summary>
/// Base of the sprite lookups. Each subclass keeps its own shared instance (set in its own Awake)
/// and calls onAwake; isDestroyable says whether it dies with its scene.
/// </summary>
public abstract class TORVOROFactorySprites : MonoBehaviour
{
    public bool isDestroyable = false;

    /// <summary>
    /// The general sprite table read by getSprite (for example 50 money, 51 diamond).
    /// </summary>
    public Sprite[] sprites;

    protected abstract void onAwake();

    /// <summary>
    /// table[index], or null when the table is missing or index is out of range.
    /// </summary>
    protected Sprite checkAndReturn(Sprite[] table, int index)
    {
        if (table == null || index < 0 || index >= table.Length)
        {
            return null;
        }
        return table[index];
    }

    public Sprite getSprite(int id)
    {
        return checkAndReturn(sprites, id);
    }
}

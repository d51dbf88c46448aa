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
    /// arr[i], or null when the array is missing or i is out of range.
    /// </summary>
    protected Sprite checkAndReturn(Sprite[] arr, int i)
    {
        if (arr == null || i < 0 || i >= arr.Length)
        {
            return null;
        }
        return arr[i];
    }

    public Sprite getSprite(int id)
    {
        return checkAndReturn(sprites, id);
    }
}

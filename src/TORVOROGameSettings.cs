using UnityEngine;

/// <summary>
/// Holder of the game's default values; the subclass sets them up in onAwake.
/// </summary>
public abstract class TORVOROGameSettings : MonoBehaviour
{
    protected abstract void onAwake();

    void Awake()
    {
        onAwake();
    }
}

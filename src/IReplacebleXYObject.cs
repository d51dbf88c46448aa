using UnityEngine;

/// <summary>
/// A tile of an IMapXYReplaceable pool. The pool keeps here the cell the tile stands for.
/// </summary>
public abstract class IReplacebleXYObject : MonoBehaviour
{
    public int replaceX;
    public int replaceY;
}

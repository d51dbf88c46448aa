/*
 * Serializable record of a built structure's grid cell and kind; the cell maps to world space by
 * box size, with Y negated.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BuildData
{
    public short baseTeleportX = 0;
    public short baseTeleportY = 0;
    public bool isBuild = false;
    public bool isTeleport = false;

    public UnityEngine.Vector3 getWorldPosition()
    {
        return new UnityEngine.Vector3(baseTeleportX * GC.worldBoxSize.x, -baseTeleportY * GC.worldBoxSize.y, 0f);
    }
}

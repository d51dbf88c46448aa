/*
 * Serializable record of the digger's respawn cell after a boss fight and whether the boss died; Y
 * is negated to give the world position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BossData
{
    public short diggerRestartX = 0;
    public short diggerRestartY = 0;
    public bool wasBossKilled = false;
    
    public UnityEngine.Vector3 getDiggerRestartPosition()
    {
        return new UnityEngine.Vector3(diggerRestartX * GC.worldBoxSize.x, -diggerRestartY * GC.worldBoxSize.y, 0f);
    }

}

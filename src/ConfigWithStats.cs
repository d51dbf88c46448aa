/*
 * Keeps running counts that are saved with the game config: how often each action type was bought
 * and used, and how often each mineral type was logged in each of four worlds. The constructor and
 * restartConfigWithStats set up fifty zeroed slots per array. The update methods add one to a
 * slot, and getMineralFor reads one back. The mineral methods first re-create every array when the
 * world 0 array is null or empty, so that repair also clears the action counts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ConfigWithStats : TORVOROSavableGameConfig
{
	//Normally these are the same as the action types (0...49)
    public long[] actionStats = new long[50];
    public long[] actionUsedStats = new long[50];

    //Each index for each type of mineral - a nr for HOW MANY TIMES it was encountered and logged, one array per world
    public long[] worldMineralStats0 = new long[50];
    public long[] worldMineralStats1 = new long[50];
    public long[] worldMineralStats2 = new long[50];
    public long[] worldMineralStats3 = new long[50];

    public ConfigWithStats()
    {
        restartConfigWithStats();
    }

    /// <summary>
    /// Replaces all six arrays with new fifty-slot arrays, discarding any counts held before, and
    /// the loops then set each slot to zero.
    /// </summary>
    public void restartConfigWithStats()
    {
        worldMineralStats0 = new long[50]; 
        worldMineralStats1 = new long[50];
        worldMineralStats2 = new long[50];
        worldMineralStats3 = new long[50];
        for (int ind = 0; ind < worldMineralStats0.Length; ind++)
        {
            worldMineralStats0[ind] = 0;
            worldMineralStats1[ind] = 0;
            worldMineralStats2[ind] = 0;
            worldMineralStats3[ind] = 0;
        }
        actionStats = new long[50];
        actionUsedStats = new long[50];
        for (int ind = 0; ind < actionStats.Length; ind++)
        {
            actionStats[ind] = 0;
            actionUsedStats[ind] = 0;
        }
    }

    public void updateBoughtActionFor(int actionType)
    {
        // Out-of-range types and a null array are ignored without error, so type 50 or -1 changes
        // nothing.
        if (actionType < 0 || actionStats == null || actionType >= actionStats.Length) return;
        actionStats[actionType] = actionStats[actionType] + 1;
    }

    public void updateUsedActionFor(int actionType)
    {
        if (actionType < 0 || actionUsedStats == null || actionType >= actionUsedStats.Length) return;
        actionUsedStats[actionType] = actionUsedStats[actionType] + 1;
    }

    /// <summary>
    /// A world other than 0 to 3 matches no branch and nothing is counted; any exception inside the
    /// try is caught and dropped, leaving the counts as they were.
    /// </summary>
    public void updateMineralFor(MineralType minType, int world)
    {
        if ((byte)minType < 0 || (byte)minType > 51) return;
        try
        {
            if (worldMineralStats0 == null || worldMineralStats0.Length == 0)
            {
                restartConfigWithStats();
            }

            int nr = (int)minType; //byte nr
            if (world == 0) { worldMineralStats0[nr] = worldMineralStats0[nr] + 1; }
            else if (world == 1) { worldMineralStats1[nr] = worldMineralStats1[nr] + 1; }
            else if (world == 2) { worldMineralStats2[nr] = worldMineralStats2[nr] + 1; }
            else if (world == 3) { worldMineralStats3[nr] = worldMineralStats3[nr] + 1; }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Returns -1 for a type above 51 or a world other than 0 to 3; otherwise the value comes from
    /// GameData.getLong for that world's array at the type's numeric value.
    /// </summary>
    public long getMineralFor(MineralType minType, int world)
    {
        if ((byte)minType < 0 || (byte)minType > 51) return -1;
        if (worldMineralStats0 == null || worldMineralStats0.Length == 0)
        {
            restartConfigWithStats();
        }

        int nr = (int)minType; //byte nr
        if (world == 0) { return GameData.getLong(worldMineralStats0, nr); }
        else if (world == 1) { return GameData.getLong(worldMineralStats1, nr); }
        else if (world == 2) { return GameData.getLong(worldMineralStats2, nr); }
        else if (world == 3) { return GameData.getLong(worldMineralStats3, nr); }
        return -1;
    }

    /// <summary>
    /// Writes one line per slot of the world 0 array only, as the mineral name and its count, and
    /// passes the whole text to TORVOROBaseAbstract.d in one call.
    /// </summary>
    public void logStatistics()
    {
        string s = string.Empty;
        for (int ind = 0; ind < worldMineralStats0.Length; ind++)
        {
            s = s + "" + ((MineralType)ind) + " " + worldMineralStats0[ind] + "\n";
        }
        TORVOROBaseAbstract.d(s);
    }
}

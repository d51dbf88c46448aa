using System.Collections;

/// <summary>
/// One world part (a WT row of "Digger2 - World&lt;N&gt;"): ID, depth text, user level needed, the
/// minerals placed in it, its goals and the cost of building a base.
/// Columns: ID, deep, min user level (0-based), minerals, goals, base build cost, spare, spare.
/// </summary>
public class WorldData
{
    public int ID;
    public string deepData;
    public int userMinLevel;
    public RandomizerData[] availableMinerals;
    public GoalData[] availableGoals;
    public TypeValueData[] baseBuildCost;

    public WorldData(int id, string deep, string minLevel, string minerals, string goals, string baseCost, string spare1, string spare2)
    {
        ID = id;
        deepData = deep == null ? string.Empty : deep.Trim();
        int lvl;
        userMinLevel = minLevel != null && int.TryParse(minLevel.Trim(), out lvl) ? lvl : 0;
        availableMinerals = minerals != null && minerals.Trim().Length > 0 ? RandomizerData.create(minerals.Trim()) : new RandomizerData[0];
        availableGoals = goals != null && goals.Trim().Length > 0 ? GoalData.create(goals.Trim()) : new GoalData[0];
        baseBuildCost = baseCost != null && baseCost.Trim().Length > 0 ? TypeValueData.create(baseCost.Trim()) : null;
    }

    public GoalData getGoalFor(int i)
    {
        if (availableGoals == null || i < 0 || i >= availableGoals.Length)
        {
            return null;
        }
        return availableGoals[i];
    }

    /// <summary>
    /// Entries placing treasures (types 31..45), repeats included.
    /// </summary>
    public int getAvailableTreasuresCount()
    {
        int count = 0;
        for (int i = 0; i < availableMinerals.Length; i++)
        {
            RandomizerData data = availableMinerals[i];
            if (data != null && data.typeOfDataForMap >= (int)MineralType.TreasureBullDog && data.typeOfDataForMap <= (int)MineralType.TreasureAmphora)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The distinct things to find in the part (minerals, treasures and special finds, types
    /// 0..51) in data order, as RandomizerSmallData.
    /// </summary>
    public ArrayList getNonRepeatedAvailableMinerals()
    {
        ArrayList nonRepeatedMinerals = new ArrayList();
        for (int i = 0; i < availableMinerals.Length; i++)
        {
            RandomizerData data = availableMinerals[i];
            if (data == null || data.typeOfDataForMap < 0 || data.typeOfDataForMap > (int)MineralType.Mineral_Special_Treasure_6)
            {
                continue;
            }
            bool repeated = false;
            foreach (RandomizerSmallData one in nonRepeatedMinerals)
            {
                if (one.typeOfDataForMap == data.typeOfDataForMap)
                {
                    repeated = true;
                    break;
                }
            }
            if (repeated)
            {
                continue;
            }
            RandomizerSmallData small = new RandomizerSmallData();
            small.isMineral = data.isMineral;
            small.typeOfDataForMap = data.typeOfDataForMap;
            nonRepeatedMinerals.Add(small);
        }
        return nonRepeatedMinerals;
    }

    public RandomizerSmallData getNonRepeatedMineralFor(int pos)
    {
        ArrayList list = getNonRepeatedAvailableMinerals();
        if (pos < 0 || pos >= list.Count)
        {
            return null;
        }
        return (RandomizerSmallData)list[pos];
    }
}

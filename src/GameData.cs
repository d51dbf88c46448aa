using System;
using System.Collections.Generic;

/// <summary>
/// Static store of the game data: CSVDataLoader fills the lists (diggers, actions, reward
/// calendars, random reward tables, the parts of the loaded world); the rest are fixed tables
/// (mineral prices, puzzle animals, store SKUs) and look-ups over them.
/// </summary>
public static class GameData
{
    public enum FreeRewardIDs
    {
        Money = 0
    }

    /// <summary>
    /// Digger upgrades are GameIds 0..NumberOfDiggersUpdates-1 (levelArray slot 40 is the level).
    /// </summary>
    public const int NumberOfDiggersUpdates = 22;

    /// <summary>
    /// Bones to find for each puzzle animal (PuzzleAnimalType order), at most 20 each.
    /// </summary>
    public static int[] NumberOfAnimalParts = new int[] { 8, 10, 12 };

    public static List<DiggerData> diggersArray = new List<DiggerData>();
    public static List<ActionData> actionsArray = new List<ActionData>();
    public static List<List<RewardData>> rewardsArray = new List<List<RewardData>>();
    public static List<WorldData> worldPartArray = new List<WorldData>();
    public static List<RandomRewardsData> randomGameData = new List<RandomRewardsData>();
    public static List<RandomRewardsData> randomGlobalData = new List<RandomRewardsData>();

    /// <summary>
    /// Base prices in coins indexed by MineralType: minerals 0..29, 30 unused, treasures 31..45.
    /// </summary>
    public static long[] mineralPrices = new long[]
    {
        10, 15, 20, 30, 40, 50, 65, 80, 100, 120,
        150, 180, 220, 260, 300, 350, 400, 470, 550, 650,
        750, 900, 1050, 1200, 1400, 1650, 1900, 2200, 2600, 3000,
        0,
        500, 650, 800, 950, 1100, 1300, 1500, 1750, 2000, 2300, 2600, 3000, 3400, 3800, 4500
    };

    /// <summary>
    /// Upgrade slots shown in the game; a false entry hides that upgrade for every digger.
    /// </summary>
    private static bool[] availableUpgrades = new bool[]
    {
        true, true, true, true, true, true, true, true, true, true, true,
        true, true, true, true, true, true, true, true, true, true, true
    };

    public static string[] skiDiamondsPacks = new string[]
    {
        "digger_gems_pack_0", "digger_gems_pack_1", "digger_gems_pack_2", "digger_gems_pack_3", "digger_gems_pack_4"
    };

    public static string[] skiMultiSpecialPacks = new string[]
    {
        "digger_multi_pack_0", "digger_multi_pack_1", "digger_multi_pack_2"
    };

    public static string skiDiamondsMegaPack = "digger_gems_mega_pack";
    public static string skiRemoveAds = "digger_remove_ads";

    // ---------------- SAFE ARRAY READS ----------------

    /// <summary>
    /// Value of a level array; a level past either end reads the nearest entry, a missing or
    /// empty array reads 0.
    /// </summary>
    public static int getInt(int[] array, int index)
    {
        if (array == null || array.Length == 0)
        {
            return 0;
        }
        return array[clampIndex(array.Length, index)];
    }

    public static float getFloat(float[] array, int index)
    {
        if (array == null || array.Length == 0)
        {
            return 0f;
        }
        return array[clampIndex(array.Length, index)];
    }

    /// <summary>
    /// Value of a counter array (per mineral, per action); 0 outside it.
    /// </summary>
    public static long getLong(long[] array, int index)
    {
        if (array == null || index < 0 || index >= array.Length)
        {
            return 0;
        }
        return array[index];
    }

    private static int clampIndex(int length, int index)
    {
        if (index < 0)
        {
            return 0;
        }
        if (index >= length)
        {
            return length - 1;
        }
        return index;
    }

    // ---------------- DIGGERS ----------------

    /// <summary>
    /// The digger with this ID (the ID equals its column, so the list position is tried first).
    /// </summary>
    public static DiggerData getDiggerFor(int id)
    {
        if (id >= 0 && id < diggersArray.Count && diggersArray[id].ID == id)
        {
            return diggersArray[id];
        }
        for (int i = 0; i < diggersArray.Count; i++)
        {
            if (diggersArray[i].ID == id)
            {
                return diggersArray[i];
            }
        }
        return null;
    }

    public static int getAllDiggersCount()
    {
        return diggersArray.Count;
    }

    public static bool isDiggerUpgradeAvailableFor(int upgradeId)
    {
        if (upgradeId < 0 || upgradeId >= NumberOfDiggersUpdates || upgradeId >= availableUpgrades.Length)
        {
            return false;
        }
        return availableUpgrades[upgradeId];
    }

    // ---------------- ACTIONS ----------------

    /// <summary>
    /// The action with this index (its action_id; GameIds value minus 200), or null.
    /// </summary>
    public static ActionData getActionFor(int idx)
    {
        for (int i = 0; i < actionsArray.Count; i++)
        {
            if (actionsArray[i].ID == idx)
            {
                return actionsArray[i];
            }
        }
        return null;
    }

    public static ActionData getActionById(int idx)
    {
        return getActionFor(idx);
    }

    // ---------------- REWARDS ----------------

    /// <summary>
    /// The day (0..17) of the reward calendar the player is on (GC.game().activeRewardSet).
    /// </summary>
    public static RewardData getActiveRewardFor(int day)
    {
        if (rewardsArray.Count == 0)
        {
            return null;
        }
        int set = GC.game() != null ? GC.game().activeRewardSet : 0;
        if (set < 0 || set >= rewardsArray.Count)
        {
            set = 0;
        }
        List<RewardData> days = rewardsArray[set];
        if (days == null || day < 0 || day >= days.Count)
        {
            return null;
        }
        return days[day];
    }

    // ---------------- WORLD PARTS ----------------

    public static WorldData getWorldPartFor(int part)
    {
        if (worldPartArray == null || part < 0 || part >= worldPartArray.Count)
        {
            return null;
        }
        return worldPartArray[part];
    }

    public static GoalData getGoalFor(int goalIdx, int part)
    {
        WorldData world = getWorldPartFor(part);
        if (world == null)
        {
            return null;
        }
        return world.getGoalFor(goalIdx);
    }

    /// <summary>
    /// MineralType of the pos-th distinct find of the part, or -1.
    /// </summary>
    public static int getMineralFor(int part, int pos)
    {
        WorldData world = getWorldPartFor(part);
        if (world == null)
        {
            return -1;
        }
        RandomizerSmallData data = world.getNonRepeatedMineralFor(pos);
        if (data == null)
        {
            return -1;
        }
        return data.typeOfDataForMap;
    }

    // ---------------- PRICES AND ACHIEVEMENTS ----------------

    /// <summary>
    /// Base price of a mineral or treasure; every later world pays half as much again per world.
    /// </summary>
    public static long getMineralCostFor(int world, int mineralId)
    {
        if (mineralId < 0 || mineralId >= mineralPrices.Length)
        {
            return 0;
        }
        long cost = mineralPrices[mineralId];
        if (world > 0)
        {
            cost += cost * world / 2;
        }
        return cost;
    }

    private static int achievementMineral(int world, int id)
    {
        // Achievement ids of later worlds may carry the world offset (60 per world).
        return id % AchievementsUtils.WORLD_OFFSET;
    }

    /// <summary>
    /// Experience for claiming the achievement of a found mineral: 10 plus a fifth of its price.
    /// </summary>
    public static long getAchievementExpFor(int world, int id)
    {
        long cost = getMineralCostFor(world, achievementMineral(world, id));
        return 10 + cost / 5;
    }

    /// <summary>
    /// Diamonds for claiming the achievement: 1 plus one per 500 coins of price, at most 10.
    /// </summary>
    public static long getAchievementRewardFor(int world, int id)
    {
        long cost = getMineralCostFor(world, achievementMineral(world, id));
        return Math.Min(10, 1 + cost / 500);
    }
}

/// <summary>
/// One DIGGER column of the data file. Each level_* array holds the value of an upgrade per level,
/// so its length is the number of levels of that upgrade. A missing array reads as empty.
/// </summary>
public class DiggerData : TORVOROInterfaceData
{
    private static readonly int[] noInts = new int[0];
    private static readonly float[] noFloats = new float[0];

    private int[] ints(string key)
    {
        int[] val = getIArray(key);
        return val != null ? val : noInts;
    }

    private float[] floats(string key)
    {
        float[] val = getFArray(key);
        return val != null ? val : noFloats;
    }

    public int ID
    {
        get
        {
            return getInt("digger_id", -1);
        }
    }

    public int digger_stars_number
    {
        get
        {
            return getInt("digger_stars_number", 1);
        }
    }

    public long diggers_unlock_cost_coins
    {
        get
        {
            return getInt("diggers_unlock_cost_coins", 0);
        }
    }

    public long diggers_unlock_cost_diamonds
    {
        get
        {
            return getInt("diggers_unlock_cost_diamonds", 0);
        }
    }

    /// <summary>
    /// Drill strength per power level, compared with the depth.
    /// </summary>
    public int[] level_digging_power { get { return ints("level_digging_power"); } }

    /// <summary>
    /// Fields dug on a full tank, in percent of the max fuel, per drill consumption level.
    /// </summary>
    public int[] level_digging_consumption { get { return ints("level_digging_consumption"); } }

    /// <summary>
    /// Fields taken off level_digging_consumption per power level (a stronger drill burns more).
    /// </summary>
    public int[] digging_consumption { get { return ints("digging_consumption"); } }

    /// <summary>
    /// Minutes of driving or flying on a full tank, in percent of the max fuel.
    /// </summary>
    public int[] level_engine_consumption { get { return ints("level_engine_consumption"); } }

    /// <summary>
    /// Idle minutes on a full tank in percent of max fuel, indexed by the higher speed level.
    /// </summary>
    public int[] engine_consumption { get { return ints("engine_consumption"); } }

    public int[] level_fuel { get { return ints("level_fuel"); } }
    public int[] level_life { get { return ints("level_life"); } }
    public int[] level_capacity_items { get { return ints("level_capacity_items"); } }
    public int[] level_capacity_minerals { get { return ints("level_capacity_minerals"); } }

    /// <summary>
    /// Percent of an item's refresh time.
    /// </summary>
    public int[] level_other_refresh_time { get { return ints("level_other_refresh_time"); } }

    /// <summary>
    /// Armor: percent of the damage blocked.
    /// </summary>
    public int[] level_armor_gas { get { return ints("level_armor_gas"); } }
    public int[] level_armor_ice { get { return ints("level_armor_ice"); } }
    public int[] level_armor_water { get { return ints("level_armor_water"); } }
    public int[] level_armor_lawa { get { return ints("level_armor_lawa"); } }
    public int[] level_armor_explosions { get { return ints("level_armor_explosions"); } }
    public int[] level_armor_hit { get { return ints("level_armor_hit"); } }

    /// <summary>
    /// Percent off the item prices and percent on top of the mineral prices.
    /// </summary>
    public int[] level_lower_items_price { get { return ints("level_lower_items_price"); } }
    public int[] level_better_mieral_price { get { return ints("level_better_mieral_price"); } }

    public int[] level_regeneration { get { return ints("level_regeneration"); } }
    public int[] level_map_range { get { return ints("level_map_range"); } }
    public int[] level_gps_range { get { return ints("level_gps_range"); } }

    /// <summary>
    /// Seconds per dug field per speed level.
    /// </summary>
    public float[] level_digging_speed { get { return floats("level_digging_speed"); } }
    public float[] level_engine_drive_speed { get { return floats("level_engine_drive_speed"); } }
    public float[] level_engine_fly_speed { get { return floats("level_engine_fly_speed"); } }

    public int getStars()
    {
        return digger_stars_number;
    }

    /// <summary>
    /// The upgrade can be bought for this digger when it has more than one level.
    /// </summary>
    public bool isDiggerUpgradeAvailableFor(int upgradeId)
    {
        if (upgradeId < 0 || upgradeId >= GameData.NumberOfDiggersUpdates)
        {
            return false;
        }
        return GUtils.getMaxCountForUpgrade((GameIds)upgradeId, this) > 1;
    }

    /// <summary>
    /// All upgrades this digger can buy: the levels above the first of every shown upgrade.
    /// </summary>
    public int getMaxNumberOfUpdates()
    {
        int all = 0;
        for (int i = 0; i < GameData.NumberOfDiggersUpdates; i++)
        {
            if (!GameData.isDiggerUpgradeAvailableFor(i))
            {
                continue;
            }
            int count = GUtils.getMaxCountForUpgrade((GameIds)i, this);
            if (count > 1)
            {
                all += count - 1;
            }
        }
        return all;
    }

    /// <summary>
    /// Highest digger level (0-based, at most 19): the first level whose upgrade allowance
    /// (GLOBAL diggerNeedUpgradeAfterUpdates) covers all upgrades of this digger.
    /// </summary>
    public int getMaxLevel()
    {
        int all = getMaxNumberOfUpdates();
        if (TORVORO.data() == null)
        {
            return 19;
        }
        for (int lvl = 0; lvl < 19; lvl++)
        {
            if (TORVORO.data().getIArrayValue("diggerNeedUpgradeAfterUpdates", lvl, all) >= all)
            {
                return lvl;
            }
        }
        return 19;
    }
}

/*
 * Turns ids into display texts by joining a key prefix with the id and looking the key up in
 * TORVOROLoc. The tooltip builders put a title line and a description line together with "\n", and
 * upgrade values are read from GameData's per-level digger arrays. Action ids go through
 * toActionIndex, so raw GameIds values of 200 and up and zero-based indexes reach the same action_
 * keys.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the localized names and descriptions of minerals, actions, diggers, upgrades and goals
/// from id-based keys (plain texts; values are appended by the callers here).
/// </summary>
public class TextsUtils
{
    public static string getMineralName(int mineralId, int world)
    {
        // For example, mineral 7 in world 2 looks up mineral_name_2_7 first.
        string key = "mineral_name_" + world + "_" + mineralId;
        string text = TORVOROLoc.Get(key);
        // Worlds without their own names fall back to the names of world 0.
        if (world != 0 && (string.IsNullOrEmpty(text) || text == key))
        {
            // An empty result, or one equal to the key, counts as missing. World 0 never retries,
            // and the fallback text is returned as it is, even if it is missing too.
            text = TORVOROLoc.Get("mineral_name_0_" + mineralId);
        }
        return text;
    }

    public static string getActionName(int idx)
    {
        // Takes either an action GameIds value or a zero-based index. Both end on the same key, so
        // 203 and 3 both read action_name_3.
        return TORVOROLoc.Get("action_name_" + toActionIndex(idx));
    }

    public static string getActionDesc(int idx)
    {
        return TORVOROLoc.Get("action_desc_" + toActionIndex(idx));
    }

    public static string getDiggerName(int id)
    {
        return TORVOROLoc.Get("digger_name_" + id);
    }

    public static string getUpgradeName(int id)
    {
        return TORVOROLoc.Get("upgrade_name_" + id);
    }

    public static string getUpgradeDesc(int id)
    {
        return TORVOROLoc.Get("upgrade_desc_" + id);
    }

    /// <summary>
    /// goalId is the goal type minus 100 (0 = dig deep ... 11 = digger level).
    /// </summary>
    public static string getGoalTitle(int goalId)
    {
        return TORVOROLoc.Get("goal_title_" + goalId);
    }

    public static string showGoalText(GoalData goal)
    {
        if (goal == null)
        {
            return string.Empty;
        }

        string value = string.Empty + goal.needValue;
        if (goal.type == GameIds.Goal_Digger_Level)
        {
            // Digger levels are shown one-based.
            value = string.Empty + (goal.needValue + 1);
        }
        else if (goal.type == GameIds.Goal_Gold)
        {
            // Gold amounts are formatted by GUtils.formatMoney instead of being shown as plain
            // digits.
            value = GUtils.formatMoney(goal.needValue);
        }
        // Title and description share the key suffix from getGoalValueAsID. A digger-level goal
        // with needValue 4 therefore reads "title: 5" on the first line, with the description on
        // the second.
        return getGoalTitle(goal.getGoalValueAsID()) + ": " + value + "\n" + TORVOROLoc.Get("goal_desc_" + goal.getGoalValueAsID());
    }

    public static string showActionTooltipText(GameIds action)
    {
        // getActionName and getActionDesc apply toActionIndex again, and an index already below
        // 200 comes through that unchanged.
        int actionIdx = toActionIndex((int)action);
        return getActionName(actionIdx) + "\n" + getActionDesc(actionIdx);
    }

    /// <summary>
    /// Value of an upgrade at the given level for the digger, read from its data arrays; percent
    /// based upgrades get a "%" sign. Empty when the digger or the upgrade is unknown.
    /// </summary>
    public static string showUpdateDependsOn(GameIds upgrade, int level, int diggerId)
    {
        DiggerData digger = GameData.getDiggerFor(diggerId);
        if (digger == null)
        {
            return string.Empty;
        }
        // Negative levels are read as level 0.
        if (level < 0)
        {
            level = 0;
        }

        switch (upgrade)
        {
            case GameIds.Ico_Digging_Power: return string.Empty + GameData.getInt(digger.level_digging_power, level);
            case GameIds.Ico_Digging_Consumption: return string.Empty + GameData.getInt(digger.level_digging_consumption, level);
            // Float values use the "0.##" format, so 1.5 shows as 1.5, 2.0 as 2 and 1.256 as 1.26.
            case GameIds.Ico_Digging_Speed: return GameData.getFloat(digger.level_digging_speed, level).ToString("0.##");
            case GameIds.Ico_Engine_Consumption: return string.Empty + GameData.getInt(digger.level_engine_consumption, level);
            case GameIds.Ico_Engine_Fly_Speed: return GameData.getFloat(digger.level_engine_fly_speed, level).ToString("0.##");
            case GameIds.Ico_Engine_Drive_Speed: return GameData.getFloat(digger.level_engine_drive_speed, level).ToString("0.##");
            case GameIds.Ico_Fuel_Max: return string.Empty + GameData.getInt(digger.level_fuel, level);
            case GameIds.Ico_Life_Max: return string.Empty + GameData.getInt(digger.level_life, level);
            case GameIds.Ico_Capacity_Items: return string.Empty + GameData.getInt(digger.level_capacity_items, level);
            case GameIds.Ico_Capacity_Minerals: return string.Empty + GameData.getInt(digger.level_capacity_minerals, level);
            // Refresh time, armour and price values get a percent sign, so 15 becomes "15%".
            case GameIds.Ico_Other_Refresh_Time: return GameData.getInt(digger.level_other_refresh_time, level) + "%";
            case GameIds.Ico_Armor_Gas: return GameData.getInt(digger.level_armor_gas, level) + "%";
            case GameIds.Ico_Armor_Ice: return GameData.getInt(digger.level_armor_ice, level) + "%";
            case GameIds.Ico_Armor_Water: return GameData.getInt(digger.level_armor_water, level) + "%";
            case GameIds.Ico_Armor_Lawa: return GameData.getInt(digger.level_armor_lawa, level) + "%";
            case GameIds.Ico_Armor_Explosion: return GameData.getInt(digger.level_armor_explosions, level) + "%";
            case GameIds.Ico_Armor_Hit: return GameData.getInt(digger.level_armor_hit, level) + "%";
            case GameIds.Ico_Better_Prices: return GameData.getInt(digger.level_lower_items_price, level) + "%";
            case GameIds.Ico_Better_Mineral_Price: return GameData.getInt(digger.level_better_mieral_price, level) + "%";
            case GameIds.Ico_Regeneration: return string.Empty + GameData.getInt(digger.level_regeneration, level);
            case GameIds.Ico_Map_Range: return string.Empty + GameData.getInt(digger.level_map_range, level);
            case GameIds.Ico_GPS_Range: return string.Empty + GameData.getInt(digger.level_gps_range, level);
            default: return string.Empty;
        }
    }

    public static string showUpdateDescriptionDependsOn(GameIds upgrade, int level, int diggerId)
    {
        // When the value is empty because the digger or upgrade is unknown, the line still reads
        // "Name: " before the description.
        return getUpgradeName((int)upgrade) + ": " + showUpdateDependsOn(upgrade, level, diggerId) + "\n" + getUpgradeDesc((int)upgrade);
    }

    /// <summary>
    /// Tooltip of a value icon: upgrades, goals and actions use their own texts, other icons
    /// (currencies, level, experience...) the ico_desc_ key of their id.
    /// </summary>
    public static string showIcoValueScriptText(GameIds id)
    {
        int value = (int)id;
        // The first matching range wins. Upgrades come first, then goal types 100..199 as id minus
        // 100, so 103 reads goal_title_3.
        if (value >= 0 && value < GameData.NumberOfDiggersUpdates)
        {
            return getUpgradeName(value) + "\n" + getUpgradeDesc(value);
        }
        if (value >= 100 && value < 200)
        {
            return getGoalTitle(value - 100);
        }
        // ActionNone falls through to its ico_desc_ key, and so do negative values.
        if (value >= 200 && id != GameIds.ActionNone)
        {
            return showActionTooltipText(id);
        }
        return TORVOROLoc.Get("ico_desc_" + value);
    }

    private static int toActionIndex(int idx)
    {
        // Values of 200 and up are action GameIds shifted to zero-based, so 205 becomes 5. Smaller
        // values are taken as indexes already.
        return idx >= 200 ? idx - 200 : idx;
    }
}

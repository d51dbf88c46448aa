/*
 * Holds one digger's saved unlock flag and per-upgrade levels, and derives prices, limits and
 * whether an upgrade or a level-up is allowed. levelArray is indexed by GameIds values, and slot
 * 40 holds the digger's own level. Per-level limits come from the shared
 * "diggerNeedUpgradeAfterUpdates" array, and the overall maximum comes from the digger's
 * configuration. The user upgrades until the current level's threshold is reached, and then the
 * digger level must rise before upgrading can go on.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerDiggerSettings
{
    public bool isDiggerUnlocked = false;
    public byte diggerID = 0;

    /// <summary>
    /// Kept out of serialization and filled lazily by getData.
    /// </summary>
    [System.NonSerialized]
    private DiggerData loadedDiggerData = null;

    public byte[] levelArray = new byte[43];

    public PlayerDiggerSettings(int digID, bool isUnlocked)
    {
        create(digID, isUnlocked);
    }

    private void create(int digID, bool isUnlocked)
    {
        diggerID = (byte)digID;
        isDiggerUnlocked = isUnlocked;
        levelArray = new byte[43];
        for (int i = 0; i < levelArray.Length; i++)
        {
            levelArray[i] = 0;
        }
    }

    /// <summary>
    /// Sends a debug dump of the unlock state and of the level of each listed upgrade type.
    /// </summary>
    public void log()
    {
        string builder = "Digger: " + diggerID + " is unlocked - " + isDiggerUnlocked + "\n";
        builder += "" + GameIds.Ico_Armor_Explosion + " - " + getLevelFor(GameIds.Ico_Armor_Explosion) + "\n";
        builder += "" + GameIds.Ico_Armor_Gas + " - " + getLevelFor(GameIds.Ico_Armor_Gas) + "\n";
        builder += "" + GameIds.Ico_Armor_Hit + " - " + getLevelFor(GameIds.Ico_Armor_Hit) + "\n";
        builder += "" + GameIds.Ico_Armor_Lawa + " - " + getLevelFor(GameIds.Ico_Armor_Lawa) + "\n";
        builder += "" + GameIds.Ico_Capacity_Items + " - " + getLevelFor(GameIds.Ico_Capacity_Items) + "\n";
        builder += "" + GameIds.Ico_Capacity_Minerals + " - " + getLevelFor(GameIds.Ico_Capacity_Minerals) + "\n";
        builder += "" + GameIds.Ico_Digging_Consumption + " - " + getLevelFor(GameIds.Ico_Digging_Consumption) + "\n";
        builder += "" + GameIds.Ico_Digging_Power + " - " + getLevelFor(GameIds.Ico_Digging_Power) + "\n";
        builder += "" + GameIds.Ico_Digging_Speed + " - " + getLevelFor(GameIds.Ico_Digging_Speed) + "\n";
        builder += "" + GameIds.Ico_Engine_Consumption + " - " + getLevelFor(GameIds.Ico_Engine_Consumption) + "\n";
        builder += "" + GameIds.Ico_Engine_Drive_Speed + " - " + getLevelFor(GameIds.Ico_Engine_Drive_Speed) + "\n";
        builder += "" + GameIds.Ico_Engine_Fly_Speed + " - " + getLevelFor(GameIds.Ico_Engine_Fly_Speed) + "\n";
        builder += "" + GameIds.Ico_Fuel_Max + " - " + getLevelFor(GameIds.Ico_Fuel_Max) + "\n";
        builder += "" + GameIds.Ico_Life_Max + " - " + getLevelFor(GameIds.Ico_Life_Max) + "\n";
        builder += "" + GameIds.Ico_Other_Refresh_Time + " - " + getLevelFor(GameIds.Ico_Other_Refresh_Time) + "\n";

        TORVOROBaseAbstract.d(builder);
    }

    public long getLowerPriceForUpgrades()
    {
        int levelM = getLevelFor(GameIds.Ico_Better_Prices);
        return GameData.getInt(getData().level_lower_items_price, levelM);
    }

    public long getBetterPriceForMinerals()
    {
        int levelM = getLevelFor(GameIds.Ico_Better_Mineral_Price);
        return GameData.getInt(getData().level_better_mieral_price, levelM);
    }

   

    public bool isUnlocked()
    {
        return isDiggerUnlocked;
    }

    /// <summary>
    /// Returns -1 for a missing array or a type outside the array, so callers can tell this apart
    /// from level 0.
    /// </summary>
    public int getLevelFor(GameIds type)
    {
        if (levelArray == null || levelArray.Length <= (int)type || type < 0)
        {
            return -1;
        }
        return levelArray[(int)type];
    }

    public int getMaxLevelFor(GameIds type)
    {
        var data = GameData.getDiggerFor(diggerID);
        return GUtils.getMaxCountForUpgrade(type, data) ;
    }

    /// <summary>
    /// A type that is already at its maximum returns its current level without changing it.
    /// </summary>
    public int upgradeLevelFor(GameIds type)
    {
        if (levelArray.Length <= (int)type)
        {
            return -1;
        }

        if (isMaxUpgradeLevelFor(type))
        {
            return levelArray[(int)type];
        }

        levelArray[(int)type]++;
        return levelArray[(int)type];
    }

    /// <summary>
    /// An unknown type counts as maxed, which blocks any upgrade of it.
    /// </summary>
    public bool isMaxUpgradeLevelFor(GameIds type)
    {
        if (levelArray == null || levelArray.Length <= (int)type || type < 0)
        {
            return true;
        }
        int level = levelArray[(int)type];

        var data = GameData.getDiggerFor(diggerID);


        // Levels run from 0 to count minus 1. Example: a max count of 5 stops upgrades at level 4.
        int maxLevel = GUtils.getMaxCountForUpgrade(type, data) - 1;
        if (level >= maxLevel)
        {
            return true;
        }
        return false;
    }

    public long getCostForUpdate()
    {
        // The base cost grows with the total number of upgrades bought and is then rescaled by the
        // digger's star count.
        long costOfUpdate = (long)GUtils.fibboMoney(getCurrentUpgrades(), 450, 670);
        return GUtils.getRecountedValueDependsOnStars(GC.diggerData(diggerID).digger_stars_number, costOfUpdate);
    }

    public long getDiamondsForUpdate()
    {
        return 0;
    }

    /// <summary>
    /// Caches the configuration. lockDigger keeps diggerID, so the cached entry stays valid.
    /// </summary>
    public DiggerData getData()
    {
        if (loadedDiggerData == null)
        {
            loadedDiggerData = GameData.getDiggerFor(diggerID);
        }
        return loadedDiggerData;
    }

    public void unlock()
    {
        isDiggerUnlocked = true;

        // diggerID is a byte and cannot be negative, so only the upper bound limits the lookup.
        if (GameCenter.diggerUnlockingTable != null && diggerID >= 0 && diggerID < GameCenter.diggerUnlockingTable.Length)
        {
            GC.get().unlockAchievementsFor(GameCenter.diggerUnlockingTable[diggerID]);
        }
    }


    public void lockDigger()
    {
        create(diggerID, false);
    }

    /// <summary>
    /// Sums the first NumberOfDiggersUpdates slots, and that count must not exceed the 43-slot
    /// array. Bytes are never negative.
    /// </summary>
    public int getCurrentUpgrades()
    {
        int numberOfUpgrdes = GameData.NumberOfDiggersUpdates;
        int allUpgrades = 0;
        for (int i = 0; i < numberOfUpgrdes; i++)
        {
            int level = levelArray[i];
            allUpgrades += level;
        }

        if (allUpgrades < 0)
        {
            allUpgrades = 0;
        }
        return allUpgrades;
    }

    public bool isMaxDiggerLevel()
    {
        int maxLevel = getMaxLevel();
        int currentUpgradeLevel = getCurrentLevel();
        if (currentUpgradeLevel >= maxLevel)
        {
            return true;
        }
        return false;

    }

    public int getCurrentLevel()
    {
        return levelArray[40];
    }

    public int getMaxLevel()
    {
        return GC.diggerData(diggerID).getMaxLevel();
    }

    /// <summary>
    /// Hidden once every upgrade is bought. Otherwise it shows only when the total exactly equals
    /// the current level's threshold. Example: at level 2 with thresholds [5,10,15], it shows at 15
    /// upgrades.
    /// </summary>
    public bool canShowUpdateDiggerButton()
    {
        int allUpgradesForDiggerUser = getCurrentUpgrades();
        int currentLevel = getCurrentLevel();

        if (allUpgradesForDiggerUser == getMaxUpgrades())
        {
            return false;
        }


        if (TORVORO.data().getIArrayValue("diggerNeedUpgradeAfterUpdates", currentLevel, 0) == allUpgradesForDiggerUser)
        {
            return true;
        }
        return false;
    }

    public int getMaxUpgrades()
    {
        return GC.diggerData(diggerID).getMaxNumberOfUpdates();
    }

    /// <summary>
    /// Returns the smaller of the current level's threshold and the digger's overall upgrade
    /// maximum.
    /// </summary>
    public int getCurrentMaxUpgrades()
    {
        int maxOfUpgrades = getMaxUpgrades();
        int levelUpMax = TORVORO.data().getIArrayValue("diggerNeedUpgradeAfterUpdates", levelArray[40], 0);

        if (levelUpMax > maxOfUpgrades)
        {
            return maxOfUpgrades;
        }

        return levelUpMax;
    }

    /// <summary>
    /// Example: threshold 10, overall max 30 and 10 bought gives false, so the digger must level up
    /// first.
    /// </summary>
    public bool canUserUpgrade()
    {
        int currentUpgrdes = getCurrentUpgrades();
        int maxUpgradesForLevel = getCurrentMaxUpgrades();

        if (currentUpgrdes >= maxUpgradesForLevel)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps the digger level within 0–19.
    /// </summary>
    public void upgradeDiggerLevel()
    {
        levelArray[40] += 1;
        if (levelArray[40] > 19)
        {
            levelArray[40] = 19;
        }
    }

    /// <summary>
    /// A level-up only helps while the current level's cap is still below the overall maximum.
    /// </summary>
    public bool canWeUpdateDiggerToTheNewLevel()
    {
        int maxOfUpgrades = getMaxUpgrades();
        int levelUpMax = getCurrentMaxUpgrades();

        if (levelUpMax >= maxOfUpgrades)
        {
            return false;
        }
        return true;
    }

}

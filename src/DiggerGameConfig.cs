using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The saved player profile returned by GC.game() (the same object as TORVORO.conf()): currencies,
/// experience and level, diggers, action unlocks and levels, passed parts, the 18-day reward
/// calendar, free rewards, puzzle animals and achievements. Times are wall-clock seconds.
/// </summary>
[System.Serializable]
public class DiggerGameConfig : ConfigWithStats
{
    public const int REWARD_DAYS = 18;
    public const int ACTIONS_COUNT = 50;
    public const int PARTS_COUNT = 60;
    public const int ANIMALS_COUNT = 3;
    public const long NO_FREE_REWARD_TIME = 999999999;
    private const int DIGGER_STATE_SIZE = 45;

    public long money = 0;
    public long diamonds = 0;
    public long pills = 0;
    public long wood = 0;
    public long userExp = 0;
    public int userLevel = 0;
    public long foundMinerals = 0;
    public bool wasTutorialShowed = false;
    public bool areAdsAvailable = true;
    /// <summary>
    /// 1 once the player asked to load the cloud save (settings); the profile is then also pushed
    /// online on scene changes.
    /// </summary>
    public int saveSync = 0;

    /// <summary>
    /// 60 slots per world (AchievementsUtils.WORLD_OFFSET): 0 unavailable, 1 available, 2
    /// unlocked, 3 claimed.
    /// </summary>
    public byte[] achievementList;
    public byte[] unlockedActions;
    public int[] actionLevels;
    public byte[] passedLevels;

    public byte[] rewardStates;
    public int activeRewardSet = 0;
    public long nextRewardTimeInSec = 0;
    public long[] freeRewardTimeInSec;
    public long lastGlobalGiftDay = -1;

    public AnimalPartsData[] animalParts;

    /// <summary>
    /// Kept out of the XML because PlayerDiggerSettings has no parameterless constructor; saved
    /// through diggersState instead.
    /// </summary>
    [XmlIgnore]
    public PlayerDiggerSettings[] diggers = new PlayerDiggerSettings[0];

    public DiggerGameConfig()
    {
        achievementList = new byte[AchievementsUtils.WORLD_OFFSET * 3];
        for (int i = 0; i < achievementList.Length; i++)
        {
            achievementList[i] = 1;
        }
        unlockedActions = new byte[ACTIONS_COUNT];
        actionLevels = new int[ACTIONS_COUNT];
        passedLevels = new byte[PARTS_COUNT];
        freeRewardTimeInSec = new long[4];
        animalParts = new AnimalPartsData[ANIMALS_COUNT];
        for (int i = 0; i < ANIMALS_COUNT; i++)
        {
            animalParts[i] = new AnimalPartsData(i);
        }
        resetRewardStates();
    }

    /// <summary>
    /// Per digger: id, unlocked flag, then its 43 level slots.
    /// </summary>
    public byte[] diggersState
    {
        get
        {
            byte[] state = new byte[diggers.Length * DIGGER_STATE_SIZE];
            for (int i = 0; i < diggers.Length; i++)
            {
                int at = i * DIGGER_STATE_SIZE;
                state[at] = diggers[i].diggerID;
                state[at + 1] = (byte)(diggers[i].isDiggerUnlocked ? 1 : 0);
                Array.Copy(diggers[i].levelArray, 0, state, at + 2, Math.Min(diggers[i].levelArray.Length, DIGGER_STATE_SIZE - 2));
            }
            return state;
        }
        set
        {
            int count = value == null ? 0 : value.Length / DIGGER_STATE_SIZE;
            diggers = new PlayerDiggerSettings[count];
            for (int i = 0; i < count; i++)
            {
                int at = i * DIGGER_STATE_SIZE;
                diggers[i] = new PlayerDiggerSettings(i, value[at + 1] != 0);
                Array.Copy(value, at + 2, diggers[i].levelArray, 0, Math.Min(diggers[i].levelArray.Length, DIGGER_STATE_SIZE - 2));
            }
        }
    }

    // ---------------- EXPERIENCE ----------------

    public int getUserLevel()
    {
        return userLevel;
    }

    /// <summary>
    /// Experience needed inside the current level, from the GLOBAL list userExpForLevel (the last
    /// entry repeats past its end); 100 per level when the list is missing.
    /// </summary>
    public long getNeededExpForNextLevel()
    {
        TORVOROData data = TORVORO.data();
        int[] levels = data == null ? null : data.getIArray("userExpForLevel");
        if (levels == null || levels.Length == 0)
        {
            return 100L * (userLevel + 1);
        }
        return Math.Max(1, levels[Math.Min(userLevel, levels.Length - 1)]);
    }

    /// <summary>
    /// Adds experience; each full level moves userLevel up, keeps the rest and pays
    /// diamondsPerLevel. The level-up panel shows the reached (one-based) level.
    /// </summary>
    public void increaseUserExperience(int exp)
    {
        if (exp <= 0)
        {
            return;
        }
        userExp += exp;
        int gained = 0;
        long need = getNeededExpForNextLevel();
        while (userExp >= need)
        {
            userExp -= need;
            userLevel++;
            gained++;
            need = getNeededExpForNextLevel();
        }

        if (gained > 0)
        {
            int perLevel = TORVORO.data() == null ? 0 : TORVORO.data().getInt("diamondsPerLevel", 0);
            diamonds += (long)perLevel * gained;
            TORVOROBaseAbstract.i("User reached level " + (userLevel + 1));
            NewLevelPanelUI panel = NewLevelPanelUI.create();
            if (panel != null)
            {
                panel.showWithLevel(userLevel + 1);
            }
        }
        if (GC.get() != null)
        {
            GC.get().refreshCounters();
            GC.get().saveConfig();
        }
    }

    // ---------------- DIGGERS ----------------

    /// <summary>
    /// Grows the list to the number of diggers in the data (or to id + 1); a new entry is locked
    /// except the standard digger.
    /// </summary>
    public PlayerDiggerSettings getDigger(int id)
    {
        if (id < 0)
        {
            return null;
        }
        int count = Math.Max(id + 1, GameData.getAllDiggersCount());
        if (diggers == null)
        {
            diggers = new PlayerDiggerSettings[0];
        }
        if (diggers.Length < count)
        {
            PlayerDiggerSettings[] grown = new PlayerDiggerSettings[count];
            Array.Copy(diggers, grown, diggers.Length);
            for (int i = diggers.Length; i < count; i++)
            {
                grown[i] = new PlayerDiggerSettings(i, i == DiggerTypes.STANDARD);
            }
            diggers = grown;
        }
        return diggers[id];
    }

    public PlayerDiggerSettings getActiveDigger()
    {
        if (PlayerController.world() == null)
        {
            return null;
        }
        return getDigger(PlayerController.world().diggerSettingsId);
    }

    // ---------------- ACTIONS ----------------

    private static int actionIndex(GameIds idx)
    {
        int i = (int)idx;
        return i >= 200 ? i - 200 : i;
    }

    /// <summary>
    /// Bought actions, and free ones (unlock cost 0) once the user level allows them.
    /// </summary>
    public bool isUnlockedAction(GameIds idx)
    {
        int i = actionIndex(idx);
        if (i < 0 || i >= unlockedActions.Length)
        {
            return false;
        }
        if (unlockedActions[i] != 0)
        {
            return true;
        }
        ActionData ad = GameData.getActionFor(i);
        return ad != null && ad.actions_unlock_cost <= 0 && ad.actions_required_user_level_to_unlock <= userLevel;
    }

    public void unlockActions(GameIds idx)
    {
        int i = actionIndex(idx);
        if (i < 0 || i >= unlockedActions.Length)
        {
            return;
        }
        unlockedActions[i] = 1;
    }

    public int getActionLevelForId(GameIds idx)
    {
        int i = actionIndex(idx);
        if (i < 0 || i >= actionLevels.Length)
        {
            return 0;
        }
        return actionLevels[i];
    }

    public void updateActionWithId(GameIds idx)
    {
        int i = actionIndex(idx);
        if (i < 0 || i >= actionLevels.Length || isMaxActionForId(idx))
        {
            return;
        }
        actionLevels[i]++;
    }

    /// <summary>
    /// Diamonds for the next level, from the action's actions_update_cost_in_city list.
    /// </summary>
    public long getActionUpdatePriceForId(GameIds idx)
    {
        ActionData ad = GameData.getActionFor(actionIndex(idx));
        if (ad == null)
        {
            return 0;
        }
        return GameData.getInt(ad.actions_update_cost_in_city, getActionLevelForId(idx));
    }

    /// <summary>
    /// Levels run 0..actions_max_level-1; an action without data counts as maxed.
    /// </summary>
    public bool isMaxActionForId(GameIds idx)
    {
        ActionData ad = GameData.getActionFor(actionIndex(idx));
        if (ad == null)
        {
            return true;
        }
        return getActionLevelForId(idx) >= ad.actions_max_level - 1;
    }

    // ---------------- WORLD PARTS ----------------

    public bool isLevelPassed(int partId)
    {
        if (partId < 0)
        {
            return true;
        }
        if (passedLevels == null || partId >= passedLevels.Length)
        {
            return false;
        }
        return passedLevels[partId] != 0;
    }

    public void setLevelAsPassed(int partId)
    {
        if (partId < 0)
        {
            return;
        }
        if (passedLevels == null || partId >= passedLevels.Length)
        {
            byte[] grown = new byte[Math.Max(PARTS_COUNT, partId + 1)];
            if (passedLevels != null)
            {
                Array.Copy(passedLevels, grown, passedLevels.Length);
            }
            passedLevels = grown;
        }
        passedLevels[partId] = 1;
    }

    // ---------------- REWARD CALENDAR ----------------

    private static long now()
    {
        return TORVOROUtils.getTimeInSeconds();
    }

    private void resetRewardStates()
    {
        rewardStates = new byte[REWARD_DAYS];
        for (int i = 0; i < REWARD_DAYS; i++)
        {
            rewardStates[i] = (byte)RewardTypes.RewardLocked;
        }
        rewardStates[0] = (byte)RewardTypes.RewardNotAvailable;
    }

    public RewardTypes getRewardsState(int day)
    {
        if (rewardStates == null || rewardStates.Length != REWARD_DAYS)
        {
            resetRewardStates();
        }
        if (day < 0 || day >= REWARD_DAYS)
        {
            return RewardTypes.RewardLocked;
        }
        return (RewardTypes)rewardStates[day];
    }

    /// <summary>
    /// The first unclaimed day becomes available once the wait after the last claim is over.
    /// </summary>
    public void updateAllRewardStates()
    {
        for (int day = 0; day < REWARD_DAYS; day++)
        {
            RewardTypes state = getRewardsState(day);
            if (state == RewardTypes.RewardClaimed)
            {
                continue;
            }
            if (state != RewardTypes.RewardAvailable && getNeedTimeToNextReview() <= 0)
            {
                rewardStates[day] = (byte)RewardTypes.RewardAvailable;
            }
            return;
        }
    }

    /// <summary>
    /// Marks the day claimed and starts the wait (GLOBAL rewardsNextDayInSec, a day by default)
    /// for the next one.
    /// </summary>
    public void claimReward(int day)
    {
        if (day < 0 || day >= REWARD_DAYS)
        {
            return;
        }
        getRewardsState(day);
        rewardStates[day] = (byte)RewardTypes.RewardClaimed;
        int wait = TORVORO.data() == null ? 86400 : TORVORO.data().getInt("rewardsNextDayInSec", 86400);
        nextRewardTimeInSec = now() + wait;
    }

    /// <summary>
    /// Starts the calendar again with the next reward set (of rewardSetCount); the wait of the
    /// last claim still applies to the new first day.
    /// </summary>
    public void clearAllRewardsAndStartAgain(int rewardSetCount)
    {
        activeRewardSet = rewardSetCount > 0 ? (activeRewardSet + 1) % rewardSetCount : 0;
        resetRewardStates();
    }

    public void clearFirstRewardForTutorial()
    {
        getRewardsState(0);
        rewardStates[0] = (byte)RewardTypes.RewardAvailable;
    }

    /// <summary>
    /// Seconds until the next day opens; -1 once no wait is running (the reward timer then stops).
    /// </summary>
    public long getNeedTimeToNextReview()
    {
        long left = nextRewardTimeInSec - now();
        return left > 0 ? left : -1;
    }

    // ---------------- FREE REWARDS ----------------

    /// <summary>
    /// Seconds until the free reward can be taken again; NO_FREE_REWARD_TIME when it was never
    /// taken, 0 once the wait is over.
    /// </summary>
    public long getFreeRewardTimeToRewardsInSecFor(GameData.FreeRewardIDs id)
    {
        int i = (int)id;
        if (freeRewardTimeInSec == null || i < 0 || i >= freeRewardTimeInSec.Length || freeRewardTimeInSec[i] <= 0)
        {
            return NO_FREE_REWARD_TIME;
        }
        long left = freeRewardTimeInSec[i] - now();
        return left > 0 ? left : 0;
    }

    public bool isFreeRewardAvailableFor(GameData.FreeRewardIDs id)
    {
        long left = getFreeRewardTimeToRewardsInSecFor(id);
        return left == NO_FREE_REWARD_TIME || left <= 0;
    }

    /// <summary>
    /// Starts the wait (GLOBAL freeRewardTimeInSec, an hour by default) before the next free reward.
    /// </summary>
    public void claimFreeRewardAndSetFor(GameData.FreeRewardIDs id)
    {
        int i = (int)id;
        if (i < 0)
        {
            return;
        }
        if (freeRewardTimeInSec == null || i >= freeRewardTimeInSec.Length)
        {
            long[] grown = new long[i + 1];
            if (freeRewardTimeInSec != null)
            {
                Array.Copy(freeRewardTimeInSec, grown, freeRewardTimeInSec.Length);
            }
            freeRewardTimeInSec = grown;
        }
        int wait = TORVORO.data() == null ? 3600 : TORVORO.data().getInt("freeRewardTimeInSec", 3600);
        freeRewardTimeInSec[i] = now() + wait;
    }

    // ---------------- CITY GIFT ----------------

    public bool canShowGlobalGift()
    {
        return lastGlobalGiftDay != today();
    }

    public void updateGlobalGiftDate()
    {
        lastGlobalGiftDay = today();
    }

    // ---------------- PUZZLE ANIMALS ----------------

    private AnimalPartsData getAnimal(PuzzleAnimalType type)
    {
        int i = (int)type;
        if (animalParts == null || animalParts.Length < ANIMALS_COUNT)
        {
            AnimalPartsData[] grown = new AnimalPartsData[ANIMALS_COUNT];
            for (int a = 0; a < ANIMALS_COUNT; a++)
            {
                grown[a] = animalParts != null && a < animalParts.Length ? animalParts[a] : new AnimalPartsData(a);
            }
            animalParts = grown;
        }
        if (i < 0 || i >= animalParts.Length)
        {
            return null;
        }
        return animalParts[i];
    }

    private static int partsOf(int animal)
    {
        if (GameData.NumberOfAnimalParts == null || animal < 0 || animal >= GameData.NumberOfAnimalParts.Length)
        {
            return 0;
        }
        return GameData.NumberOfAnimalParts[animal];
    }

    public bool isPuzzleAnimalPartUnlocked(int part, PuzzleAnimalType type)
    {
        AnimalPartsData animal = getAnimal(type);
        if (animal == null || part < 0 || part >= animal.partsToUnlock.Length)
        {
            return false;
        }
        return animal.isUnlocked(part);
    }

    /// <summary>
    /// Unlocks one part; completing the animal unlocks its bones achievement.
    /// </summary>
    public void unlockPuzzleAnimalPart(int part, PuzzleAnimalType type)
    {
        AnimalPartsData animal = getAnimal(type);
        if (animal == null)
        {
            return;
        }
        animal.unlock(part);
        int i = (int)type;
        if (animal.isAllUnlocked() && i < GameCenter.bonesUnlockingTable.Length && GC.get() != null)
        {
            GC.get().unlockAchievementsFor(GameCenter.bonesUnlockingTable[i]);
        }
    }

    public int[] getAnimalsIdsForRandomizing()
    {
        List<int> ids = new List<int>();
        for (int a = 0; a < ANIMALS_COUNT; a++)
        {
            if (getLockedPuzzleForRandomizing((PuzzleAnimalType)a).Length > 0)
            {
                ids.Add(a);
            }
        }
        return ids.ToArray();
    }

    public int[] getLockedPuzzleForRandomizing(PuzzleAnimalType type)
    {
        List<int> parts = new List<int>();
        AnimalPartsData animal = getAnimal(type);
        if (animal == null)
        {
            return parts.ToArray();
        }
        int count = Math.Min(partsOf((int)type), animal.partsToUnlock.Length);
        for (int p = 0; p < count; p++)
        {
            if (animal.partsToUnlock[p] == 0)
            {
                parts.Add(p);
            }
        }
        return parts.ToArray();
    }

    public bool isAvailableRewardForPuzzleAnimal(PuzzleAnimalType type)
    {
        AnimalPartsData animal = getAnimal(type);
        return animal != null && partsOf((int)type) > 0 && animal.isAllUnlocked();
    }

    /// <summary>
    /// Marks the complete animal as rewarded; PuzzleUI pays animalPuzzleFoundAll itself.
    /// </summary>
    public void getRewardForPuzzleAnimal(PuzzleAnimalType type)
    {
        AnimalPartsData animal = getAnimal(type);
        if (animal != null && animal.isAllUnlocked())
        {
            animal.setAsDone();
        }
    }
}

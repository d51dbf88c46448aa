/*
 * Tracks the player's live run state through one lazily created singleton: life, fuel, backpack
 * minerals and action items, auras, goal progress, and loading and saving of the active world.
 * Most methods reach the run state through the static world(), which returns the singleton's
 * activeWorld. So load() or newGame() must run before gameplay calls, or those calls dereference
 * null. Derived digger stats are cached in fields that hold -1 until computed;
 * updateDiggerSettings refreshes them after an upgrade. Goal progress flows through delegates in
 * goalList, which initAndAddGoalDelegates builds from the current world part's goals and the
 * callUpdate* methods invoke by fixed slot.
 */
using UnityEngine;
using System;

public class PlayerController
{
    /// <summary>
    /// Created on first get(); world(), boss() and the goal setup all go through this one instance.
    /// </summary>
    private static PlayerController instance = null;
    /// <summary>
    /// Run state shared by almost every method here; it is null until load() finds a save or
    /// newGame() builds a world.
    /// </summary>
    private SaveWorld activeWorld = null;
    /// <summary>
    /// Raised when auras are cleared or an empty aura slot gets a value;
    /// isNeedUpdateAuraAndSetAsFalse reports it once and lowers it.
    /// </summary>
    private bool needUpdateAura = false;

    /// <summary>
    /// Slot i holds the updater for the goal whose GameIds value minus 100 equals i; slots with no
    /// goal in the current world part stay null and are skipped by the callUpdate* methods.
    /// </summary>
    private OnGoalUpdateDelegate[] goalList = new OnGoalUpdateDelegate[15];

    /// <summary>
    /// These cached stats use -1 (or any negative) as "not computed yet"; the getters and the
    /// update* consumption methods compute them on first use.
    /// </summary>
    private float maxLife = -1;
    private float maxFuel = -1;
    private float fastDrillConsumptionFuel = -1f;
    private long drillPower = -1;
    private float drillTime = -1f;
    private float savedMaxDriveSpeed = -1;
    private float savedMaxFlySpeed = -1;
    private float idleEngineConsumption = -1;
    private float flyEngineConsumption = -1;
    private float driveEngineConsumption = -1;

    /// <summary>
    /// Set from TORVOROUtils.getTimeInSeconds() on every save() call that has a world, even when
    /// the throttle then skips the file write.
    /// </summary>
    public long lastSaveTimeInSeconds = 0;

    #region ----------------- PUBLIC -----------------

    /// <summary>
    /// Drops the world and the goal updaters; initAndAddGoalDelegates creates a fresh 15-slot array
    /// when it finds goalList null.
    /// </summary>
    public void clearWorld()
    {
        activeWorld = null;
        goalList = null;
    }

    /// <summary>
    /// A negative toAdd takes money away; restartLifeAndFuelAfterDeath uses it that way.
    /// </summary>
    public void updateMoney(long toAdd)
    {
        GUtils.changeValueFor(GameIds.Ico_Coins, toAdd);
        // The floating text is skipped while the game is paused (timeScale 0), though the balance
        // still changes.
        if (Time.timeScale > 0)
        {
            ConsoleUtils.onPlayText(string.Empty + toAdd, Color.white);
        }
    }

    // deep - sa wartos na minusie
    public float getCountedDigTime(int deep, bool isGoldenDig) {
        // A golden dig always takes 3 seconds, regardless of drill power or depth.
        if (isGoldenDig) return 3f;

        float baseDigTime = getDrillTime();
        long myDrillPower = getDrillPower();

        // deep arrives as a negative row value, so it is flipped and then offset by 1000 per world
        // part. For example, -350 in world part 1 gives 1350.
        deep *= -1;
        deep += 1000 * world().worldPart;
        if (myDrillPower >= (deep))
        {
            return baseDigTime;
        }

        // Each 100 units beyond drill power take 0.1 from the base time. With depth 1350, power
        // 1000 and base 2.0, the excess is 350, so 3.5 * 0.1 = 0.35 and the result is 1.65. The
        // time is never lower than 0.5.
        float extraHundreds = (deep - myDrillPower) / 100f;
        baseDigTime -= extraHundreds * 0.1f;
        if (baseDigTime < 0.5f) baseDigTime = 0.5f;
        return baseDigTime;
    }

    /** If withMinus - nullify money and return half life and fuel */
    public void restartLifeAndFuelAfterDeath(bool withMinus)
    {
        // Both stats are refilled to their current maxima whether or not the penalty applies.
        world().activeLife = getMaxLife();
        world().activeFuel = getMaxFuel();

        if (!withMinus) return;

        clearAllAura();
        clearAllMineralsFromBackpack();
        clearAllActionsFromBackpack();

        // With negative money no cut is taken; otherwise 10% is removed, truncated. For example,
        // money 1234 gives a cut of 123.4, so 123 is removed.
        if (GC.game().money < 0) return;

        float moneyCut = GC.game().money * 0.1f;
        updateMoney(-(long)moneyCut);
    }

    public bool playerLostLifes(float lostLifes)
    {
        // Damage below 1 is ignored entirely: no sound, no text and no change to life.
        if (lostLifes < 1) return false;

        FactorySound.factory().playDiggerHit();

        int wholeLostLifes = (int)lostLifes;

        // Life above the maximum, for example after a max-life level drops, is pulled down before
        // the damage is applied.
        if (world().activeLife > getMaxLife())
        {
            world().activeLife = getMaxLife();
        }

        // 999999 acts as an "all life" amount: the text shows the current life instead of the raw
        // number. Any other amount above max life is shown as max life.
        if (lostLifes != 999999)
        {
            if (lostLifes > getMaxLife())
            {
                ConsoleUtils.onPlayText(TORVOROLoc.Get("console_lost_life") + " -" + (int)getMaxLife(), Color.red);
            }
            else
            {
                ConsoleUtils.onPlayText(TORVOROLoc.Get("console_lost_life") + " -" + (wholeLostLifes), Color.red);
            }
        }
        else
        {
            ConsoleUtils.onPlayText(TORVOROLoc.Get("console_lost_life") + " -" + (int)world().activeLife, Color.red);
        }

        // Only the whole part is removed, so 2.7 damage costs 2 life.
        world().activeLife -= wholeLostLifes;

        // Returns true only when life goes below zero. Life 5 hit for 5 ends at exactly 0 and
        // still returns false.
        if (world().activeLife < 0)
        {
            world().activeLife = 0;
            return true;
        }

        return false;
    }

    public void playerAddScore(float lostFuel) {
    }

    public bool playerAddMineral(long mineralId)
    {
        // Capacity counts the items across all mineral slots, not the number of distinct mineral
        // kinds.
        long currCapacity = getCurrentMineralCapacity();
        long maxCapacity = getMaxMineralCapacity();

        if (currCapacity >= maxCapacity)
        {
            ConsoleUtils.onPlayText(TORVOROLoc.Get("console_backpack_is_full"), Color.red);
            return false;
        }

        // Ids past the backpack array are refused without a message, after the capacity check has
        // already passed.
        if (mineralId >= world().activeBackpackMinerals.Length) return false; // TEN_OCHRONI_PRZED_CRASHEM

        world().activeBackpackMinerals[mineralId] += 1;

        FactorySound.factory().playTakeMineral();

        ConsoleUtils.onPlayMineralFoundAnim(mineralId);
        ConsoleUtils.onPlayText(string.Empty + (currCapacity + 1) + " / " + maxCapacity + " " + TORVOROLoc.Get("console_backpack_minerals"), Color.white);

        return true;
    }

    /** zwraca ktora koszt dodanych przedmiotow z ex. banknote, dolar, karta
    --- i nie updateuje GUI, bedzie wykonane przez UI w player info */
    public long playerAddSpecial(MineralType mineralId) // TEN_MINERALY
    {
        FactorySound.factory().playTakeMineral();

        // Ids 31 to 45 inclusive are priced treasures. Their world-specific cost goes straight
        // into coins and is also returned.
        if ((byte)mineralId >= 31 && (byte)mineralId <= 45)
        {
            ConsoleUtils.onPlayTreasureFoundAnim(mineralId);
            long ret = GameData.getMineralCostFor(world().world, (byte)mineralId);
            GUtils.changeValueFor(GameIds.Ico_Coins, ret);
            return ret;
        }
        else if (mineralId == MineralType.Mineral_Special_Treasure_1) // DIAMENT
        {
            ConsoleUtils.onPlaySpecialFoundAnim((byte)mineralId);
            GUtils.changeValueFor(GameIds.Ico_Diamonds, 1);
            return 1;
        }
        else if (mineralId == MineralType.Mineral_Special_Treasure_2) // LEKI
        {
            ConsoleUtils.onPlaySpecialFoundAnim((byte)mineralId);
            GUtils.changeValueFor(GameIds.Ico_Pills, 1);
            return 1;
        }
        else if (mineralId == MineralType.Mineral_Special_Treasure_3) // DREWNO
        {
            ConsoleUtils.onPlaySpecialFoundAnim((byte)mineralId);
            GUtils.changeValueFor(GameIds.Ico_Wood, 1);
            return 1;
        }
        else if (mineralId == MineralType.Mineral_Special_Treasure_6)
        {
            // This treasure returns 1 but grants nothing and plays no animation; only the pickup
            // sound at the top of the method has run.
            return 1;
        }

        // Any other id returns 0, though the pickup sound has still played.
        return 0;
    }

    public void unlockNewPuzzleItem(RunOnThreadFinish endDelegate) // mamy czesc puzzla i odkrywamy  kolejny
    {
        // An empty or null list means every animal is fully unlocked. The method then returns
        // without showing a dialog and without calling endDelegate.
        int[] nAnimals = GC.game().getAnimalsIdsForRandomizing();
        if (nAnimals == null || nAnimals.Length == 0)
        {
            return; // wszystko odkryte
        }

        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be picked.
        int numberInNewRandom = nAnimals[UnityEngine.Random.Range(0, nAnimals.Length)];
        int[] nPuzzles = GC.game().getLockedPuzzleForRandomizing((PuzzleAnimalType)(byte)numberInNewRandom);

        if (nPuzzles == null || nPuzzles.Length == 0)
        {
            return; // wszystko odkryte
        }

        int numberOfLockedPuzzle = nPuzzles[UnityEngine.Random.Range(0, nPuzzles.Length)];

        GC.game().unlockPuzzleAnimalPart(numberOfLockedPuzzle, (PuzzleAnimalType)(byte)numberInNewRandom);

        // The game is paused and input is reset while the dialog is open. Only the dialog's button
        // callback resumes time, grants the configured diamonds and experience (0 when the keys
        // are missing), and then runs endDelegate.
        Time.timeScale = 0;
        FoundPuzzleItemUI puzzleDialog = FoundPuzzleItemUI.createFoundPuzzle();
        DiggerInputManager.input().reset();
        puzzleDialog.showAsUnlockNewPuzzle().setDelegate(delegate (int dialogId, TORVORODialogButtonType dialog)
        {
            Time.timeScale = 1;
            GUtils.changeValueFor(GameIds.Ico_Diamonds, TORVORO.data().getInt("diamondsPerFoundPuzzleItem", 0));
            GUtils.changeValueFor(GameIds.Ico_Exp, TORVORO.data().getInt("expPerFoundPuzzleItem", 0));
            endDelegate();
        }
        );
    }
    /* ------------------- ACTIONS ------------------- */

    public int getActionNumberForId(GameIds actionType)
    {
        if (world() == null) return 0;
        // Action GameIds values of 200 and above map to backpack slots by subtracting 200, so
        // ActionX and slot (ActionX - 200) are read alike.
        if ((int)actionType >= 200) actionType -= 200;
        return world().activeBackpackActions[(int)actionType];
    }

    /** Option toWho - number / cost / single   */
    public int addActionNumberForId(GameIds actionType, short toAdd = 1)
    {
        if (world() == null) return 0; // TEN_OCHRONI_PRZED_CRASHEM

        // Only single-unit additions are counted in the bought-actions stats; bulk or negative
        // adjustments are not.
        if (toAdd == 1)
        {
            GC.updateBoughtActionsStatsFor(actionType);
        }

        if ((int)actionType >= 200) actionType -= 200;
        // Slots past the array are ignored and report 0 instead of a count.
        if (world().activeBackpackActions.Length <= (int)actionType) return 0;

        world().activeBackpackActions[(int)actionType] += toAdd;
        return world().activeBackpackActions[(int)actionType];
    }

    public void useActionForId(GameIds actionType)
    {
        if (world() == null) return;

        GC.updateUsedActionsStatsFor(actionType);
        // The unshifted id is kept because the bomb check below compares against the 200-based
        // GameIds values.
        GameIds before = actionType;
        if ((int)actionType >= 200) actionType -= 200;

        world().activeBackpackActions[(int)actionType]--;
        ConsoleUtils.onPlayText(TORVOROLoc.Get("console_used_action_item_" + (int)actionType), Color.white);

        // Only the three explosive actions trigger the boss bomb effect, and only while boss mode
        // is on.
        if (before == GameIds.ActionDynamite || before == GameIds.ActionBomb || before == GameIds.ActionMegaBomb)
        {
            if (!BossCageController.isBossMode()) return;
            InGameController.getPlayer().playBossBombs();
        }
    }

    public void clearAllActions()
    {
        if (world() == null) return;

        int howMuch = world().activeBackpackActions.Length;
        for (int i = 0; i < howMuch; i++)
        {
            world().activeBackpackActions[i] = 0;
        }
    }

    public int getCurrentActionCapacity()
    {
        if (world() == null) return 0;
        int ret = 0;
        for (int i = 0; i < world().activeBackpackActions.Length; i++)
        {
            // Loop indexes stay below 200, so getActionNumberForId uses them directly as slots.
            ret += getActionNumberForId((GameIds)i);
        }
        // A negative total means corrupted counts; the whole action backpack is zeroed and 0 is
        // reported.
        if (ret < 0)
        {
            clearAllActionsFromBackpack();
            return 0;
        }
        return ret;
    }

    public bool isActionAlreadySelected(GameIds actionType)
    {
        if ((int)actionType >= 200) actionType -= 200;
        for (int i = 0; i < world().activeUserChoosedActions.Length; i++)
        {
            if (world().activeUserChoosedActions[i] == (int)actionType) return true;
        }
        return false;
    }

    public GameIds getActiveUserActionForPos(int position)
    {
        if (world() == null) return GameIds.ActionNone;
        // 255 marks an empty quick-slot; stored slot numbers are turned back into 200-based
        // GameIds here.
        if (world().activeUserChoosedActions[position] == 255) return GameIds.ActionNone;
        return (GameIds)(world().activeUserChoosedActions[position] + 200);
    }

    public short getNumberOfActionsForActiveUserActionForPos(int position)
    {
        if (world() == null) return 0;

        int type = (int)getActiveUserActionForPos(position);
        // This is -1 only if GameIds.ActionNone has the value 255; otherwise an empty slot falls
        // through to getActionNumberForId.
        if (type == 255) return -1;
        return (short)getActionNumberForId((GameIds)type);
    }

    public void setActiveActionByIdAndPos(int actionID, int pos)
    {
        if (actionID >= 200) actionID -= 200;
        // -1 clears the quick-slot by storing the 255 marker. Ids of 200 and above are shifted
        // first, so 199 or lower is stored as is.
        if (actionID == -1)
        {
            world().activeUserChoosedActions[pos] = 255;
        }
        else
        {
            world().activeUserChoosedActions[pos] = (byte)actionID;
        }
    }

    /* ------------------- LIFE & FUEL ------------------- */

    public void updateDiggerSettings()
    {
        // Max life and fuel are read from the level tables at the digger's current levels. Then
        // the drill and engine rates are recomputed, because both depend on max fuel.
        maxLife = GC.digger(-1).getData().level_life[GC.digger(-1).getLevelFor(GameIds.Ico_Life_Max)];
        maxFuel = GC.digger(-1).getData().level_fuel[GC.digger(-1).getLevelFor(GameIds.Ico_Fuel_Max)];

        recountDrillConsumptionAfterUpdate();
        recountEngineConsumptionAfterUpdate();
    }


    public float getMaxLife()
    {
        // This is a lazy fill for callers that run before updateDiggerSettings; the value stays
        // cached until that method runs again.
        if (maxLife < 0) maxLife = GC.digger(-1).getData().level_life[GC.digger(-1).getLevelFor(GameIds.Ico_Life_Max)];
        return maxLife;
    }

    public float getMaxFuel()
    {
        if (maxFuel < 0) maxFuel = GC.digger(-1).getData().level_fuel[GC.digger(-1).getLevelFor(GameIds.Ico_Fuel_Max)];
        return maxFuel;
    }

    public void refilFuelBy(GameIds itemType, long howMuchToAdd = -1)
    {
        float addedFuel = 0;

        // An explicit amount bypasses the item table; -1 selects the level-based amount for
        // itemType.
        if (howMuchToAdd != -1)
        {
            addedFuel += howMuchToAdd;
        }
        else
        {
            // The 200-based item id is shifted to its action index before its upgrade level is
            // looked up.
            int lvl = PlayerController.get().getActionLevelFor(itemType - 200);

            if (itemType == GameIds.ActionFuel)
            {
                if (lvl == 0)
                {
                    addedFuel += 5;
                }
                else if (lvl == 1)
                {
                    addedFuel += 10;
                }
                else if (lvl == 2)
                {
                    addedFuel += 18;
                }
                else if (lvl == 3)
                {
                    addedFuel += 25;
                }
                else if (lvl == 4)
                {
                    addedFuel += 37;
                }
                else if (lvl == 5)
                {
                    addedFuel += 50;
                }
            }
            else if (itemType == GameIds.ActionHugeFuel) // Added % bazujac na wysokosci ogolnego maksa paliwa
            {
                // The huge refill adds a share of max fuel: 20% at level 0, up to 80% at level 5.
                // With max fuel 200 at level 2, 50% adds 100.
                float howMuch = 20;

                if (lvl == 1) howMuch = 30;
                else if (lvl == 2) howMuch = 50;
                else if (lvl == 3) howMuch = 60;
                else if (lvl == 4) howMuch = 70;
                else if (lvl == 5) howMuch = 80;

                addedFuel += (getMaxFuel() * (howMuch / 100));
            }
        }

        world().activeFuel += addedFuel;

        // Fuel is capped at the maximum, so overflow from a refill is lost.
        if (world().activeFuel > getMaxFuel())
        {
            world().activeFuel = getMaxFuel();
        }
    }

    public void repairLifeBy(GameIds itemType, long howMuchToAdd = -1)
    {
        float addedLife = 0;

        if (howMuchToAdd != -1)
        {
            addedLife += howMuchToAdd;
        }
        else
        {
            // This mirrors refilFuelBy: an explicit amount, a fixed table for the small item, or a
            // percentage of max life for the huge one, then a cap at max life.
            int lvl = PlayerController.get().getActionLevelFor(itemType - 200);

            if (itemType == GameIds.ActionRepairTools)
            {
                if (lvl == 0)
                {
                    addedLife += 5;
                }
                else if (lvl == 1)
                {
                    addedLife += 10;
                }
                else if (lvl == 2)
                {
                    addedLife += 18;
                }
                else if (lvl == 3)
                {
                    addedLife += 25;
                }
                else if (lvl == 4)
                {
                    addedLife += 37;
                }
                else if (lvl == 5)
                {
                    addedLife += 50;
                }
            }
            else if (itemType == GameIds.ActionHugeRepairTools) // Added % bazujac na wysokosci ogolnego maksa zycia
            {
                float howMuch = 20;

                if (lvl == 1) howMuch = 30;
                else if (lvl == 2) howMuch = 50;
                else if (lvl == 3) howMuch = 60;
                else if (lvl == 4) howMuch = 70;
                else if (lvl == 5) howMuch = 80;

                addedLife += (getMaxLife() * (howMuch / 100));
            }
        }

        world().activeLife += addedLife;

        if (world().activeLife > getMaxLife())
        {
            world().activeLife = getMaxLife();
        }
    }

    public float getCurrentLifeValue()
    {
        // This is a 0 to 1 fraction of max life; it can exceed 1 if life was not yet clamped after
        // a max-life change.
        return world().activeLife / getMaxLife();
    }

    public float getCurrentFuelValue()
    {
        return world().activeFuel / getMaxFuel();
    }

    /* ------- CONSUMPTION FUEL BY DRILL ------- */

    public long getDrillPower()
    {
        // A negative value means not computed; the recount also fills drillTime and the fuel used
        // per drill step.
        if (drillPower < 0) recountDrillConsumptionAfterUpdate();
        return drillPower;
    }

    public float getDrillTime()
    {
        if (drillTime < 0) recountDrillConsumptionAfterUpdate();
        return drillTime;
    }

    /** lvlToCheck == -1, jezeli chcesz przekazac poziom wiertla innego niż obecny */
    public static int getDrillFieldConsumptionFor(PlayerDiggerSettings dd, int lvlToCheck = -1)
    {
        // The consumption level can be overridden, for example to preview another upgrade level,
        // while power and max-fuel levels stay current.
        int digDrillLvl = dd.getLevelFor(GameIds.Ico_Digging_Consumption);
        if (lvlToCheck != -1) digDrillLvl = lvlToCheck;

        int digPowerLvl = dd.getLevelFor(GameIds.Ico_Digging_Power);
        int maxFuelLvl = dd.getLevelFor(GameIds.Ico_Fuel_Max);

        float maxfuel = GameData.getInt(dd.getData().level_fuel, maxFuelLvl);
        float eng = GameData.getInt(dd.getData().level_digging_consumption, digDrillLvl);

        // Consumption is the level's percentage of max fuel, reduced by the power level's bonus.
        // With max fuel 200, 50% and a bonus of 20, this gives 100 - 20 = 80. The floor is 10.
        float countedConsumption = eng * (maxfuel * 0.01f);
        countedConsumption -= GameData.getInt(dd.getData().digging_consumption, digPowerLvl);

        if (countedConsumption < 10) countedConsumption = 10;

        return (int)countedConsumption;
    }

    private void recountDrillConsumptionAfterUpdate()
    {
        int digPowerLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Digging_Power);
        int digSpeedLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Digging_Speed);
        int maxFuelLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Fuel_Max);

        float maxfuel = GameData.getInt(GC.digger(-1).getData().level_fuel, maxFuelLvl);
        float countedConsumption = getDrillFieldConsumptionFor(GC.digger(-1), -1);

        // Fuel per drill step is max fuel divided by the integer consumption. For example, 200 /
        // 80 gives 2.5, so a full tank lasts 80 steps.
        countedConsumption = (int)countedConsumption;
        fastDrillConsumptionFuel = maxfuel / countedConsumption;
        TORVOROBaseAbstract.d("RECOUNTED FUEL: " + fastDrillConsumptionFuel);
        drillPower = GameData.getInt(GC.digger(-1).getData().level_digging_power, digPowerLvl);
        drillTime = GameData.getFloat(GC.digger(-1).getData().level_digging_speed, digSpeedLvl);
    }

    /** Wolany za kazdym razem jak trzeba obnizyc paliwo w zaleznosci od wiertlenia
     * beda to male ulamki typu 0,00021 itd. */
    public void updateDrillConsumptionFuel()
    {
        // Each call drains one drill step of fuel, and fuel stops at zero.
        if (fastDrillConsumptionFuel < 0) recountDrillConsumptionAfterUpdate(); // jezeli jeszcze nie byl wywolany
        world().activeFuel -= fastDrillConsumptionFuel;
        if (world().activeFuel < 0) world().activeFuel = 0;
    }

    /* ------- CONSUMPTION FUEL BY ENGINE ------- */

    /** Zwraca uwzglednienie max speed level z BUILDINGU w danym menu jezeli sie jest */
    public float getMaxDriveSpeed()
    {
        // The cached value is trusted only when positive; recountEngineConsumptionAfterUpdate also
        // refreshes it.
        if (savedMaxDriveSpeed > 0) return savedMaxDriveSpeed;

        int levelMaxDriveSpeed = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Drive_Speed);
        savedMaxDriveSpeed = GC.digger(-1).getData().level_engine_drive_speed[levelMaxDriveSpeed];
        return savedMaxDriveSpeed;
    }

    public float getMaxFallSpeed()
    {
        // This is a fixed downward velocity limit, independent of upgrades.
        return -15f;
    }

    public float getMaxFlySpeed()
    {
        if (savedMaxFlySpeed > 0) return savedMaxFlySpeed;

        int levelMaxFlySpeed = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Fly_Speed);
        savedMaxFlySpeed = GC.digger(-1).getData().level_engine_fly_speed[levelMaxFlySpeed];
        return savedMaxFlySpeed;
    }

    /** lvlToCheck == -1, jezeli chcesz przekazac poziom silnika ktory nie jest obecny, jest procent
     * i typ info, nie trzeba mnozyc tego przez 1000 w save
     * */
    public static float getEngineConsumptionPerMinuteFor(PlayerDiggerSettings dd, int lvlToCheck = -1)
    {
        int engLvl = dd.getLevelFor(GameIds.Ico_Engine_Consumption);
        if (lvlToCheck != -1) engLvl = lvlToCheck;

        int maxFuelLvl = dd.getLevelFor(GameIds.Ico_Fuel_Max);

        float maxfuel = GameData.getInt(dd.getData().level_fuel, maxFuelLvl);
        float eng = GameData.getInt(dd.getData().level_engine_consumption, engLvl);
        // The per-minute figure is the level's percentage of max fuel. With max fuel 200 and 10%,
        // it is 20. The floor is 1.5.
        float countedConsumption = eng * (maxfuel * 0.01f);

        if (countedConsumption < 1.5f) countedConsumption = 1.5f;

        return countedConsumption;
    }

    private void recountEngineConsumptionAfterUpdate()
    {
        int engineConLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Consumption);
        int engineDriveSpeedLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Drive_Speed);
        int engineFlySpeedLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Fly_Speed);
        int fuelMaxLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Fuel_Max);

        float maxfuel = GameData.getInt(GC.digger(-1).getData().level_fuel, fuelMaxLvl);
        float eng = GameData.getInt(GC.digger(-1).getData().level_engine_consumption, engineConLvl);
        float countedConsumption = getEngineConsumptionPerMinuteFor(GC.digger(-1), -1);
        // Max fuel divided by the per-minute figure is then divided by 3600 to get the per-call
        // drain. With 200 / 20 = 10, that is 10 / 3600 ≈ 0.0028. Driving and flying share this
        // rate.
        countedConsumption = maxfuel / countedConsumption;

        flyEngineConsumption = countedConsumption / 3600;
        driveEngineConsumption = flyEngineConsumption;
        TORVOROBaseAbstract.d("RECOUNTED ENGINE: " + driveEngineConsumption);

        int flyLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Fly_Speed);
        savedMaxFlySpeed = GC.digger(-1).getData().level_engine_fly_speed[flyLvl];

        // default
        flyLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Engine_Drive_Speed);
        savedMaxDriveSpeed = GC.digger(-1).getData().level_engine_drive_speed[flyLvl];

        // Idle drain follows the higher of the drive and fly speed levels. A level past the end of
        // engine_consumption uses the table's last entry.
        int idleSpeedLvl = Mathf.Max(engineDriveSpeedLvl, engineFlySpeedLvl);

        // IDLE_OFFSET
        if (GC.digger(-1).getData().engine_consumption.Length <= idleSpeedLvl)
        {
            eng = GC.digger(-1).getData().engine_consumption[GC.digger(-1).getData().engine_consumption.Length - 1];
        }
        else
        {
            eng = GC.digger(-1).getData().engine_consumption[idleSpeedLvl];
        }

        countedConsumption = eng * (maxfuel * 0.01f);

        // Idle uses the same "percent of max fuel" scheme, but with a floor of 3 instead of 1.5.
        if (countedConsumption < 3) countedConsumption = 3;
        countedConsumption = maxfuel / countedConsumption;

        idleEngineConsumption = (countedConsumption / 3600) ;

        TORVOROBaseAbstract.d("RECOUNTED IDLE ENGINE: " + idleEngineConsumption);
    }

    public void updateEngineConsumptionFuelByFlying()
    {
        // Each call drains one per-call unit, computing the rates on first use, and fuel stops at
        // zero.
        if (flyEngineConsumption < 0) recountEngineConsumptionAfterUpdate(); // jezeli jeszcze nie byl wywolany
        world().activeFuel -= flyEngineConsumption;
        if (world().activeFuel < 0) world().activeFuel = 0;
    }

    public void updateEngineConsumptionFuelByDriving()
    {
        if (driveEngineConsumption < 0) recountEngineConsumptionAfterUpdate(); // jezeli jeszcze nie byl wywolany
        world().activeFuel -= driveEngineConsumption;
        if (world().activeFuel < 0) world().activeFuel = 0;
    }

    public void updateEngineConsumptionFuelByIdle()
    {
        if (idleEngineConsumption < 0) recountEngineConsumptionAfterUpdate(); // jezeli jeszcze nie byl wywolany
        world().activeFuel -= idleEngineConsumption;
        if (world().activeFuel < 0) world().activeFuel = 0;
    }

    /* ------- RECOUNTED ARMORY ------- */

    private float getRecountedAfterArmorDamage(float startDamage, GameIds armorType)
    {
        // Armor levels come from the world's own digger settings id, not the -1 default used
        // elsewhere in this class.
        DiggerData dd = GameData.getDiggerFor(world().diggerSettingsId);
        int armoryLvl = GC.digger(world().diggerSettingsId).getLevelFor(armorType);
        float blockedPercent = 0;

        switch (armorType)
        {
            case GameIds.Ico_Armor_Explosion:
                blockedPercent = dd.level_armor_explosions[armoryLvl];
                break;
            case GameIds.Ico_Armor_Lawa:
                blockedPercent = dd.level_armor_lawa[armoryLvl];
                break;
            case GameIds.Ico_Armor_Gas:
                blockedPercent = dd.level_armor_gas[armoryLvl];
                break;
            case GameIds.Ico_Armor_Water:
                blockedPercent = dd.level_armor_water[armoryLvl];
                break;
            case GameIds.Ico_Armor_Hit:
                blockedPercent = dd.level_armor_hit[armoryLvl];
                break;
            case GameIds.Ico_Armor_Ice:
                blockedPercent = dd.level_armor_ice[armoryLvl];
                break;
        }

        // The table value is the percentage of damage blocked. A hit of 40 with 25% blocked does
        // 40 - 10 = 30. An armor type outside the switch blocks nothing.
        return startDamage - (startDamage * (blockedPercent * 0.01f));
    }

    public float getFallArmorDamage(float startDamage)
    {
        // Fall damage is reduced by the hit armor.
        return (getRecountedAfterArmorDamage(startDamage, GameIds.Ico_Armor_Hit));
    }

    public float getExplosionArmorDamage(float startDamage)
    {
        return (getRecountedAfterArmorDamage(startDamage, GameIds.Ico_Armor_Explosion));
    }

    public float getGasArmorDamage(float startDamage)
    {
        return (getRecountedAfterArmorDamage(startDamage, GameIds.Ico_Armor_Gas));
    }


    public float getLawaArmorDamage(float startDamage)
    {
        return (getRecountedAfterArmorDamage(startDamage, GameIds.Ico_Armor_Lawa));
    }

    public float getWaterArmorDamage(float startDamage)
    {
        return (getRecountedAfterArmorDamage(startDamage, GameIds.Ico_Armor_Water));
    }

    /* ------- MINERALS ------- */

    public int getCurrentMineralCapacity()
    {
        int ret = 0;
        // This sums all slots; a negative sum is treated as corruption, and the mineral backpack
        // is wiped.
        for (int i = 0; i < world().activeBackpackMinerals.Length; i++)
        {
            ret += world().activeBackpackMinerals[i];
        }
        if (ret < 0)
        {
            clearAllMineralsFromBackpack();
            return 0;
        }
        return ret;
    }

    // Zwraca -1 jezeli nie znaleziono
    public int getNonZeroMineralStartingFrom(int startingFrom)
    {
        // A linear scan from startingFrom; a start at or past the end returns -1 at once.
        for (int i = startingFrom; i < world().activeBackpackMinerals.Length; i++)
        {
            if (world().activeBackpackMinerals[i] > 0)
            {
                return i;
            }
        }
        return -1;
    }

    public int getAllNonZeroMineralsCount()
    {
        int count = 0;
        for (int i = 0; i < world().activeBackpackMinerals.Length; i++)
        {
            if (world().activeBackpackMinerals[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    public ulong getAllNonZeroMineralsValue()
    {
        ulong counter = 0;
        for (int i = 0; i < world().activeBackpackMinerals.Length; i++)
        {
            if (world().activeBackpackMinerals[i] > 0)
            {
                // getMineralCountFor also clamps negative slots to zero while the value is summed.
                counter += ((ulong)(getMineralCountFor(i)) * GUtils.getMineralValueFor(i, world().world));
            }
        }
        return counter;
    }

    public ulong sellAllMineralsFromBackpack()
    {
        // The total backpack value is returned and the slots are zeroed; money is not credited
        // here, so the caller must apply the returned amount.
        if (world() == null || world().activeBackpackMinerals == null) return 0;
        ulong updatedMoney = 0;
        for (int i = 0; i < world().activeBackpackMinerals.Length; i++)
        {
            if (world().activeBackpackMinerals[i] > 0)
            {
                updatedMoney += ((ulong)(getMineralCountFor(i)) * GUtils.getMineralValueFor(i, world().world));
				setZeroMineralCountFor(i);
            }
        }
        return updatedMoney;
    }

    public void clearAllMineralsFromBackpack()
    {
        for (int i = 0; i < world().activeBackpackMinerals.Length; i++)
        {
			setZeroMineralCountFor(i);
        }
    }

    public void clearAllActionsFromBackpack()
    {
        clearAllActions();
    }

    public int getMaxMineralCapacity()
    {
        return GameData.getInt(GC.digger(-1).getData().level_capacity_minerals, GC.digger(-1).getLevelFor(GameIds.Ico_Capacity_Minerals));
    }

    public int getMaxActionsCapacity()
    {
        return GameData.getInt(GC.digger(-1).getData().level_capacity_items, GC.digger(-1).getLevelFor(GameIds.Ico_Capacity_Items));
    }

    public int getMineralCountFor(int idMineral)
    {
        // Out-of-range ids and a missing array read as 0. A negative stored count is repaired to 0
        // on read.
        if (world().activeBackpackMinerals == null || idMineral < 0 || idMineral >= world().activeBackpackMinerals.Length) return 0; // TEN_OCHRONI_PRZED_CRASHEM
        int count = world().activeBackpackMinerals[idMineral];
        if (count < 0)
        {
            world().activeBackpackMinerals[idMineral] = 0;
            count = 0;
        }
        return count;
    }

    /* toRemove - add to minus */
    public void removeMineralFor(int idMineral, int toRemove) // TEN_OCHRONI_PRZED_CRASHEM
    {
        // The sign of toRemove is dropped, so -3 and 3 both remove 3; the result is floored at
        // zero.
        toRemove = Math.Abs(toRemove);
        world().activeBackpackMinerals[idMineral] -= (short)(toRemove);
        if (world().activeBackpackMinerals[idMineral] < 0) world().activeBackpackMinerals[idMineral] = 0; // TEN_OCHRONI_PRZED_CRASHEM
    }

    /* toAdd - add to plus */
    public int addMineralCountFor(int idMineral, short toAdd)
    {
        // A negative toAdd removes items, and the result is floored at zero.
        world().activeBackpackMinerals[idMineral] += toAdd;
        if (world().activeBackpackMinerals[idMineral] < 0) world().activeBackpackMinerals[idMineral] = 0; // TEN_OCHRONI_PRZED_CRASHEM
        return world().activeBackpackMinerals[idMineral];
    }

    public int setZeroMineralCountFor(int idMineral)
    {
        world().activeBackpackMinerals[idMineral] = 0;
        return world().activeBackpackMinerals[idMineral];
    }

    /* ------- AURA ------- */

    public void clearAllAura()
    {
        // Exactly the first 50 aura slots are cleared; the flag tells the aura display to refresh.
        for (int i = 0; i < 50; i++) world().activeShieldsOrAura[i] = 0;
        needUpdateAura = true;
    }

    public int getAura(GameIds auraID)
    {
        // Aura GameIds are 200-based, so slot = id - 200.
        int where = ((int)auraID) - 200;
        return world().activeShieldsOrAura[where];
    }

    public bool isNeedUpdateAuraAndSetAsFalse()
    {
        // This is a one-shot read: only the first caller after a change sees true.
        if (needUpdateAura)
        {
            needUpdateAura = false;
            return true;
        }
        return false;
    }

    public void setAura(GameIds auraID, int count)
    {
        int where = ((int)auraID) - 200;
        int status = getAura(auraID);
        // The refresh flag is raised only when the aura goes from empty to set; changing an active
        // aura's count does not raise it.
        if (status <= 0)
        {
            needUpdateAura = true;
        }
        world().activeShieldsOrAura[where] = (ushort)(count);
    }

    public void addAura(GameIds auraID, int count)
    {
        int where = ((int)auraID) - 200;
        int status = getAura(auraID);
        if (status <= 0)
        {
            needUpdateAura = true;
        }
        // The new value adds to the current one and is stored as ushort, so the sum is truncated
        // to 16 bits.
        world().activeShieldsOrAura[where] = (ushort)(count + status);
    }

    /* ------- ACTIONS ------- */

    public float getActionRefreshTime(GameIds actionType)
    {
        int refreshLvl = GC.digger(-1).getLevelFor(GameIds.Ico_Other_Refresh_Time);
        int itemLvl = PlayerController.get().getActionLevelFor(actionType - 200);

        int refreshPercent = GameData.getInt(GC.digger(-1).getData().level_other_refresh_time, refreshLvl); // procenty
        // The base refresh time drops by 50 ms per item level, with a floor of 500 ms, and is then
        // scaled by the refresh-time upgrade percentage. With 2000 ms at level 3 and 80%, this
        // gives 1850 * 0.8 = 1480.
        float itemRefTime = GameData.getActionFor((int)actionType - 200).refreshTimeInMS - (itemLvl * 50); // kazdy poziom -50, min 500

        if (itemRefTime < 500) itemRefTime = 500;

        return itemRefTime * (refreshPercent / 100f);
    }

    public int getActionLevelFor(GameIds actionType)
    {
        return (GC.game().getActionLevelForId(actionType));
    }

    public int alreadyFinishedGoalsNumber()
    {
        int result = 0;
        // This counts how many of the current world part's goals pass isFinishedGoalFor.
        WorldData thisWorld = GameData.getWorldPartFor(activeWorld.worldPart);
        for (int i = 0; i < thisWorld.availableGoals.Length; i++)
        {
            if (isFinishedGoalFor(i, thisWorld)) result++;
        }

        return result;
    }

    public bool isFinishedGoalFor(int goalPos, WorldData wData = null)
    {
        if (wData == null)
        {
            wData = GameData.getWorldPartFor(activeWorld.worldPart);
        }
        if (wData == null) return false; //TEN_OCHRONI_PRZED_CRASEM
        GoalData goal = wData.availableGoals[goalPos];

        // A goal first needs its stored progress (indexed by type - 100) to reach needValue.
        if (goal.needValue <= activeWorld.getGoalValueFor((int)goal.type - 100)) // None, Dig_Deep, Dig_Fields, Beat_Boss, Build_Bases
        {
            // Currency goals also require the player to hold the amount right now, so spending
            // afterward can turn a finished goal back into an unfinished one.
            if (goal.type == GameIds.Goal_Gold)
            {
                if (!GUtils.isAwailableForPlayerMoney(goal.needValue)) return false;
            }
            else if (goal.type == GameIds.Goal_Diamonds)
            {
                if (!GUtils.isAwailableForPlayerDiamonds(goal.needValue)) return false;
            }
            if (goal.type == GameIds.Goal_Pills)
            {
                if (!GUtils.isAwailableForPlayerPills(goal.needValue)) return false;
            }
            if (goal.type == GameIds.Goal_Wood)
            {
                if (!GUtils.isAwailableForPlayerWood(goal.needValue)) return false;
            }

            return true;
        }
        return false;
    }

    public bool canFinishWorld()
    {
        WorldData thisWorld = GameData.getWorldPartFor(activeWorld.worldPart);
        for (int i = 0; i < thisWorld.availableGoals.Length; i++)
        {
            // A world part can be finished only when every goal passes; an empty goal list returns
            // true.
            if (!isFinishedGoalFor(i, thisWorld)) return false;
        }
        return true;
    }

    public void initAndAddGoalDelegates()
    {
        // All slots are reset, then refilled from the current world part's goals. At the end, the
        // wood, money, pills and diamond updaters are called through get() so the currency goals
        // start from the current balances.
        if (goalList == null) goalList = new OnGoalUpdateDelegate[15];
        for (int i = 0; i < goalList.Length; i++) goalList[i] = null;

        WorldData thisWorld = GameData.getWorldPartFor(activeWorld.worldPart);
        if (thisWorld == null) return;

        for (int i = 0; i < thisWorld.availableGoals.Length; i++)
        {
            GoalData aGoal = thisWorld.availableGoals[i]; // TEN_OCHRONI_PRZED_CRASHEM
            if (aGoal == null) continue;
            // The slot index comes from the goal type, so two goals of the same type share one
            // slot and the later one wins.
            int ID = ((int)aGoal.type) - 100;

            switch (aGoal.type)
            {
                case GameIds.Goal_Dig_Deep:
                    // Each closure captures its own ID, and it reads activeWorld only when it is
                    // invoked, so it updates whatever world is active at that time.
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.updateDiggingDeepGoal(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Dig_Fields:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.updateDiggingFieldCountGoal(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Beat_Boss:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setGoalWorldValueIfBiggerThanBeforeFor(activeWorld, ID, newValue);
                    };
                    break;
                case GameIds.Goal_Build_Bases:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setGoalWorldValueIfBiggerThanBeforeFor(activeWorld, ID, newValue);
                    };
                    break;
                case GameIds.Goal_Diamonds:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setNewGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;

                case GameIds.Goal_Digger_Level:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setGoalWorldValueIfBiggerThanBeforeFor(activeWorld, ID, newValue);
                    };
                    break;
                case GameIds.Goal_Find_Minerals:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.updateGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Find_Puzzle:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.updateGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Find_Treasures:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.updateGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Gold:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setNewGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Pills:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setNewGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
                case GameIds.Goal_Wood:
                    goalList[ID] = delegate (long newValue)
                    {
                        GoalUtils.setNewGoalWorldValueFor(activeWorld, ID, (int)newValue);
                    };
                    break;
            }
        }

        get().callUpdateWoodGoal();
        get().callUpdateMoneyGoal();
        get().callUpdatePillsGoal();
        get().callUpdateDiamondGoal();
    }

    public void callUpdateDiggingDeepGoal(int newDeep)
    {
        // The fixed indexes in these callers assume each goal type minus 100 matches the slot
        // number used here; a type with no goal in the current part does nothing.
        if (goalList[0] != null)
        {
            goalList[0](newDeep);
        }
    }

    public void callUpdateDiggingFieldNumberGoal(int toAdd)
    {
        if (goalList[1] != null)
        {
            goalList[1](toAdd);
        }
    }

    public void callUpdateDiamondGoal()
    {
        if (goalList[3] != null)
        {
            goalList[3](GC.game().diamonds);
        }
    }

    public void callUpdateMoneyGoal()
    {
        if (goalList[2] != null)
        {
            goalList[2](GC.game().money);
        }
    }

    public void callUpdatePillsGoal()
    {
        if (goalList[4] != null)
        {
            goalList[4](GC.game().pills);
        }
    }

    public void callUpdateWoodGoal()
    {
        if (goalList[5] != null)
        {
            goalList[5](GC.game().wood);
        }
    }

    public void callUpdateTreasureFindGoal(int toAdd)
    {
        if (goalList[6] != null)
        {
            goalList[6](toAdd);
        }
    }

    public void callUpdateMineralsFindGoal(int toAdd)
    {
        if (goalList[8] != null)
        {
            goalList[8](toAdd);
        }
    }

    public void callUpdatePuzzleFindGoal(int toAdd)
    {
        if (goalList[7] != null)
        {
            goalList[7](toAdd);
        }
    }

    public void callUpdateBuildBasesGoal()
    {
        if (goalList[9] != null)
        {
            int howManyBaseBuild = 0;
            // This counts built bases at indexes 1 to 4 only; index 0 is not counted.
            for (int i = 1; i <= 4; i++)
            {
                if (activeWorld.baseBuildings[i].isBuild)
                {
                    howManyBaseBuild++;
                }
            }
            goalList[9](howManyBaseBuild);
        }
    }

    public void callUpdateBeatBossGoal(bool isDead)
    {
        if (goalList[10] != null)
        {
            // The boss outcome is passed as 1 or 0; the registered updater keeps the larger of the
            // stored and new values.
            goalList[10](isDead ? 1 : 0);
        }
    }

    public void callUpdateDiggerLevelGoal()
    {
        if (goalList[11] != null)
        {
            goalList[11](GC.digger(activeWorld.diggerSettingsId).getCurrentLevel());
        }
    }

    /* ------- PLAYER GETTERS ------- */

    public static PlayerController get()
    {
        // The instance is created lazily on first access and lives for the rest of the process.
        if (instance == null) instance = new PlayerController();
        return instance;
    }

    public static SaveWorld world()
    {
        // Returns null before load() or newGame(), and after clearWorld(); several callers check
        // for that.
        return get().activeWorld;
    }

    public static BossData boss()
    {
        return get().activeWorld.boss;
    }

    public byte[] getMap()
    {
        return activeWorld.worldArray;
    }

    public int getMapWidth()
    {
        return activeWorld.xSize;
    }

    #endregion

    #region ----------------- SAVE -----------------

    private static long getLastSaveInSec()
    {
        // The save throttle keeps its timestamp in PlayerPrefs as seconds stored in an int.
        return PlayerPrefs.GetInt("getLastSaveInSec");
    }

    private static bool canSave()
    {
        // Outside the game scene the throttle timestamp is neither read nor updated.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != RSceneIds.GAME)
        {
            return true; // zawsze zapisz jezeli zapis nie z depth ui -- !!!!
        }

        long lastSave = getLastSaveInSec();
        long now = 0;
        now = TORVOROUtils.getTimeInSecondsAsInt();
        long secondsSinceLastSave = now - lastSave;

        // Saves within 2 seconds of the last stamped save are skipped; otherwise the new time is
        // stamped and flushed before the save goes ahead.
        if (secondsSinceLastSave <= 2) // 2 sekundy
        {
            return false;
        }

        PlayerPrefs.SetInt("getLastSaveInSec", (int)now);
        PlayerPrefs.Save();
        return true;
    }

    public void save(bool forceSave)
    {
        // lastSaveTimeInSeconds and the in-memory digger position are updated before the throttle
        // check, so a skipped write still changes them.
        if (activeWorld == null) return;

        lastSaveTimeInSeconds = TORVOROUtils.getTimeInSeconds();

        if (GameSC.get() != null)
        {
            Player player = InGameController.getPlayer();
            // In boss mode the saved position is the boss restart point, shifted half a cell on x,
            // and that restart cell is set to empty.
            if (BossCageController.isBossMode())
            {
                BossData boss = activeWorld.getBossData();
                Vector3 newPos = boss.getDiggerRestartPosition();
                activeWorld.diggerPosX = newPos.x + 0.5f;
                activeWorld.diggerPosY = newPos.y;
                GameWorldHelper.updateWorld(MineralType.MineralEmpty, boss.diggerRestartX, boss.diggerRestartY);
            }
            else if (!player.isPlayerDead() && player.getPlayerPosX() != -1)
            {
                activeWorld.diggerPosX = player.getPlayerPosX();
                activeWorld.diggerPosY = player.getPlayerPosY();
            }
            else
            {
                TORVOROBaseAbstract.d("Player is dead - doesn't update his position");
            }
        }

        // forceSave bypasses the throttle; otherwise canSave may cancel the file write.
        if (!forceSave && !canSave()) return;

        System.Exception excption = null;
        // The world reference is taken now, so a later load() or newGame() that replaces
        // activeWorld does not change what this background write saves.
        SaveWorld worldToSave = activeWorld;
        TORVOROThread.onStart(GC.get(), delegate ()
        {
            try
            {
                // The write runs on a background thread under the same lock as load(), so file
                // reads and writes never overlap.
                lock(TORVORO.instance().fileLockThis)
                {
                    TORVOROFilesUtils.Save(worldToSave, "gameSave", "saves/");       
                }
            }
            catch (System.Exception e)
            {
                excption = e;
                TORVOROBaseAbstract.exc(e, "Error while saving game");
            }
        }

        , delegate ()
        {
            // The finish callback only logs; the exception is passed from the worker through the
            // captured excption variable.
            if(excption == null)
            {
                TORVOROBaseAbstract.d("Saved Game Sucessfully");
            }
            else
            {
                TORVOROBaseAbstract.e("Saved Game Failed");
            }
        });
    }

    public void load()
    {
        // This takes the same lock as the background save, so a load waits for any write in
        // progress.
        lock (TORVORO.instance().fileLockThis)
        {
            activeWorld = TORVOROFilesUtils.Load<SaveWorld>("gameSave", "saves/");
        }

        if (activeWorld == null) return;

        // World type 0 has its map size set to 100 by 1000 on every load.
        if (activeWorld.mapWorldType == 0)
        {
            activeWorld.xSize = 100;
            activeWorld.ySize = 1000;
        }

        // Goal updaters are rebuilt for the loaded world part, and the currency goals are synced
        // to the current balances.
        initAndAddGoalDelegates(); // moze byc przed i po is world finished, i tak sobie nizej znajdzie

        if (!TORVOROConst.isRelease) TORVOROBaseAbstract.d("Loading player world...");
    }

    public void newGame(World worldID, int worldPart, MapWorldType mapWorldType, int diggerID)
    {
        // The new world replaces any active one in memory; nothing is written until save() is
        // called.
        activeWorld = WorldRandomizerUtils.newGame(worldID, worldPart, mapWorldType, diggerID);
        initAndAddGoalDelegates();
    }
    #endregion
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game controller: the concrete TORVORO of the digger game. Holds the saved profile
/// (game()), the digger shown in the city, the scene entry request for the city, the loaded
/// world's data, and credits paid products.
/// </summary>
public class GC : TORVORO
{
    public static Vector2 worldBoxSize
    {
        get { return new Vector2(1f, 1f); }
    }

    /// <summary>
    /// The map draws the world at half scale.
    /// </summary>
    public static Vector2 mapBoxSize
    {
        get { return new Vector2(worldBoxSize.x * 0.5f, worldBoxSize.y * 0.5f); }
    }

    /// <summary>
    /// The digger picked in the city; -1 until the player picks one.
    /// </summary>
    private static int cityDiggerId = -1;
    private static bool isDataLoaded = false;

    public ToOpenInCityIds needToOpenInCity = ToOpenInCityIds.DEFAULT;
    public int worldID = 0;

    // ---------------- STATIC ACCESS ----------------

    public static GC get()
    {
        return _instance as GC;
    }

    public static DiggerGameConfig game()
    {
        if (_instance == null)
        {
            return null;
        }
        return _instance.gameConfig as DiggerGameConfig;
    }

    /// <summary>
    /// -1 is the digger of the running world; without a world, the city digger or the standard one.
    /// </summary>
    public static PlayerDiggerSettings digger(int id)
    {
        if (id < 0)
        {
            if (PlayerController.world() != null)
            {
                id = PlayerController.world().diggerSettingsId;
            }
            else
            {
                id = cityDiggerId >= 0 ? cityDiggerId : DiggerTypes.STANDARD;
            }
        }
        return game().getDigger(id);
    }

    public static DiggerData diggerData(int id)
    {
        return GameData.getDiggerFor(id);
    }

    public static PlayerDiggerSettings cityDigger()
    {
        return digger(cityDiggerId);
    }

    public static void setCityDigger(int id)
    {
        cityDiggerId = id;
    }

    public static long getStatsFor(MineralType mineral, int world)
    {
        return game().getMineralFor(mineral, world);
    }

    public static void updateBoughtActionsStatsFor(GameIds action)
    {
        game().updateBoughtActionFor(actionStatsIndex(action));
    }

    public static void updateUsedActionsStatsFor(GameIds action)
    {
        game().updateUsedActionFor(actionStatsIndex(action));
    }

    private static int actionStatsIndex(GameIds action)
    {
        int i = (int)action;
        return i >= 200 ? i - 200 : i;
    }

    // ---------------- TORVORO HOOKS ----------------

    protected override TORVOROSavableGameConfig createGameConfig()
    {
        return new DiggerGameConfig();
    }

    /// <summary>
    /// Runs after the saves were read: the world of a loaded run is the one whose data counts.
    /// </summary>
    public override void onAwake()
    {
        worldID = PlayerController.world() != null ? PlayerController.world().world : 0;
        TORVOROBaseAbstract.d("GC ready, first open: " + TORVOROConst.isFirstOpen + ", world " + worldID);
    }

    public override void saveGame()
    {
        PlayerController.get().save(true);
    }

    public override void loadGame()
    {
        PlayerController.get().load();
    }

    public override void showRateAppDialog(AdsDelegateEndAds closeDialogDelegate)
    {
        DialogUtils.showRateAppDialog(closeDialogDelegate);
    }

    public override void showNoInternetDialog()
    {
        DialogUtils.showNoInternetDialog();
    }

    public override void showOKDialog(string message, string title = "", DelegateOnDialogClicked dialogDel = null)
    {
        DialogUtils.showOKDialog(message, title, dialogDel);
    }

    /// <summary>
    /// Loads the design data once (the world of the loaded run, else world 0) and marks the
    /// achievements that have no sprite as unavailable.
    /// </summary>
    public override void gameInit()
    {
        if (!isDataLoaded)
        {
            CSVDataLoader.loadCSVData(TORVOROConst.encryptVector);
            isDataLoaded = true;
        }
        worldID = PlayerController.world() != null ? PlayerController.world().world : 0;
        if (game() != null)
        {
            game().getDigger(DiggerTypes.STANDARD);
            AchievementsUtils.checkAchievementsAvability();
        }
    }

    /// <summary>
    /// Besides the translations, the design data CSVDataLoader reads: the diggers and each world.
    /// </summary>
    protected override string[] dataFileNames()
    {
        List<string> names = new List<string>(base.dataFileNames());
        names.Add("Digger2 - Diggers");
        foreach (World world in Enum.GetValues(typeof(World)))
        {
            names.Add("Digger2 - World" + (int)world);
        }
        return names.ToArray();
    }

    public override void startGame()
    {
        wasAlreadyLoaded = true;
        if (StartSceneController.get() != null)
        {
            StartSceneController.get().startGame();
            return;
        }
        stopLoadingScreen();
        needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
        onLoadScene(RSceneIds.CITY, true);
    }

    /// <summary>
    /// Once a day the city offers three cards from the global reward table.
    /// </summary>
    public override void checkGifts()
    {
        if (game() == null || !game().canShowGlobalGift() || GameData.randomGlobalData == null || GameData.randomGlobalData.Count == 0)
        {
            return;
        }
        GlobalDailyRewardGUI gui = TORVOROGuiPanelInterface.create<GlobalDailyRewardGUI>("Panels/GlobalDailyRewardGUI", "GlobalDailyRewardGUI");
        if (gui == null)
        {
            return;
        }
        gui.onShow();
        gui.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            game().updateGlobalGiftDate();
            saveConfig();
            refreshCounters();
        });
    }

    /// <summary>
    /// The profile and the run are written before any scene change.
    /// </summary>
    protected override void onSceneWillChange(int newSceneId)
    {
        saveConfig();
        try
        {
            PlayerController.get().save(true);
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e, "Saving the run before scene " + newSceneId);
        }
    }

    protected override string createLoadingScreenPanel()
    {
        return "Panels/LoadingScreenUI";
    }

    protected override string createLoadingIAPPanel()
    {
        return "Panels/LoadingIAPUI";
    }

    protected override string createLoadingADSPanel()
    {
        return "Panels/LoadingADSUI";
    }

    /// <summary>
    /// Redraws the currency counters of the shown panels: the ValueScripts of coins, diamonds,
    /// pills, wood and experience whose label carries the counter style.
    /// </summary>
    public override void refreshCounters()
    {
        if (game() == null)
        {
            return;
        }
        foreach (TORVOROGuiPanelInterface panel in stackPanelUI.ToArray())
        {
            if (panel != null)
            {
                refreshCountersIn(panel.transform);
            }
        }
    }

    private void refreshCountersIn(Transform parent)
    {
        foreach (ValueScript counter in parent.GetComponents<ValueScript>())
        {
            if (counter.lValue == null || counter.lValue.GetComponents<Style_counterText>().Length == 0)
            {
                continue;
            }
            switch (counter.icoValueType)
            {
                case GameIds.Ico_Coins: counter.refreshAs(game().money); break;
                case GameIds.Ico_Diamonds: counter.refreshAs(game().diamonds); break;
                case GameIds.Ico_Pills: counter.refreshAs(game().pills); break;
                case GameIds.Ico_Wood: counter.refreshAs(game().wood); break;
                case GameIds.Ico_Exp: counter.refreshAs(game().userExp); break;
            }
        }
        foreach (Transform child in parent)
        {
            refreshCountersIn(child);
        }
    }

    public override bool areAdsRemoved()
    {
        return game() != null && !game().areAdsAvailable;
    }

    /// <summary>
    /// With a cloud-synchronised profile and a signed-in player, the profile is pushed online and
    /// the leaderboards updated (they throttle themselves).
    /// </summary>
    protected override void onSaveOnlineSave()
    {
        if (game() == null || !isPlayerConnected())
        {
            return;
        }
        LeaderboardsUtils.update();
        if (game().saveSync > 0)
        {
            saveOnlineGameState();
        }
    }

    // ---------------- PURCHASES ----------------

    /// <summary>
    /// Buys through the store with the IAP overlay shown; a paid product is credited and saved
    /// before onFinish hears the result.
    /// </summary>
    public override void onPurchaseItem(string sku, DelegateOnFinishBuying onFinish)
    {
        startLoadingIAP();
        base.onPurchaseItem(sku, (bool paid) =>
        {
            stopLoadingIAP();
            if (paid)
            {
                creditProduct(sku);
            }
            if (onFinish != null)
            {
                onFinish(paid);
            }
        });
    }

    /// <summary>
    /// Diamond packs (diamondsPacks[i]), the mega pack (diamondMegaPack), multi packs
    /// (specialMultiPacks_i: coins, diamonds, pills, wood) and ads removal.
    /// </summary>
    private void creditProduct(string sku)
    {
        DiggerGameConfig config = game();
        TORVOROData data = TORVORO.data();
        if (config == null || data == null || string.IsNullOrEmpty(sku))
        {
            return;
        }
        for (int i = 0; GameData.skiDiamondsPacks != null && i < GameData.skiDiamondsPacks.Length; i++)
        {
            if (sku == GameData.skiDiamondsPacks[i])
            {
                config.diamonds += data.getIArrayValue("diamondsPacks", i, 0);
            }
        }
        for (int i = 0; GameData.skiMultiSpecialPacks != null && i < GameData.skiMultiSpecialPacks.Length; i++)
        {
            if (sku != GameData.skiMultiSpecialPacks[i])
            {
                continue;
            }
            int[] pack = data.getIArray("specialMultiPacks_" + i);
            if (pack != null && pack.Length >= 4)
            {
                config.money += pack[0];
                config.diamonds += pack[1];
                config.pills += pack[2];
                config.wood += pack[3];
            }
        }
        if (sku == GameData.skiDiamondsMegaPack)
        {
            config.diamonds += data.getInt("diamondMegaPack", 0);
        }
        if (sku == GameData.skiRemoveAds)
        {
            config.areAdsAvailable = false;
        }
        TORVOROBaseAbstract.i("Credited product " + sku);
        refreshCounters();
        saveConfig();
    }

    /// <summary>
    /// The only non-consumable, ads removal, comes back with a restore.
    /// </summary>
    protected override void onPurchasesRestored(bool success)
    {
        base.onPurchasesRestored(success);
        if (success && game() != null && EasyMobile.InAppPurchasing.IsProductOwned(GameData.skiRemoveAds))
        {
            game().areAdsAvailable = false;
            saveConfig();
        }
    }

    // ---------------- GAME FLOW ----------------

    /// <summary>
    /// Between scenes an interstitial may be shown (the ads' own session and time gates decide);
    /// the callback runs once, after the ad or straight away.
    /// </summary>
    public void showGameAds(AdsDelegateEndAds onEnd)
    {
        GameAds ads = GameAds.get();
        if (areAdsRemoved() || ads == null || !ads.isNormalAdsAvailable())
        {
            onEnd();
            return;
        }
        ads.delegateEndAds = () =>
        {
            ads.delegateEndAds = null;
            onEnd();
        };
        ads.openNormalAds();
    }

    /// <summary>
    /// Leaving the game during the boss fight asks first; the run is saved outside the cage.
    /// </summary>
    public void checkIfItIsBossMode(AdsDelegateEndAds onLeave)
    {
        if (!BossCageController.isBossMode())
        {
            onLeave();
            return;
        }
        DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_leave_boss_mode"), TORVOROLoc.Get("global_warning"),
            (int dialogId, TORVORODialogButtonType dialog) =>
            {
                if (dialog == TORVORODialogButtonType.DialogOK)
                {
                    PlayerController.get().save(true);
                    onLeave();
                }
            });
    }

    public void startNewGame(World world, int worldPart, MapWorldType mapType, int diggerId)
    {
        if ((int)world != worldID)
        {
            reloadDataForNewWorld((byte)world);
        }
        // The new run is written by onSceneWillChange.
        PlayerController.get().newGame(world, worldPart, mapType, diggerId);
        onLoadScene(RSceneIds.GAME, true);
    }

    public void loadOurGame()
    {
        if (PlayerController.world() == null)
        {
            PlayerController.get().load();
        }
        if (PlayerController.world() == null)
        {
            TORVOROBaseAbstract.e("loadOurGame - no saved game");
            return;
        }
        if (PlayerController.world().world != worldID)
        {
            reloadDataForNewWorld(PlayerController.world().world);
        }
        onLoadScene(RSceneIds.GAME, true);
    }

    public void reloadDataForNewWorld(byte world)
    {
        CSVDataLoader.reloadCSVDataForWorld(TORVOROConst.encryptVector, world);
        worldID = world;
    }
}

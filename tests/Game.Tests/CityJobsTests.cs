/*
 * Drives each city job from the same tap its button would send, on the booted game, and checks the
 * panel that opens plus the money, diamonds, levels or flags that change. Each test starts with
 * City, which enters the plain city and sets money and diamonds while zeroing the user's level and
 * experience; several tests first call FreshDiggers to reset ownership. Logged captures console
 * output for tests that check a logged result. LetTheToastEnd runs frames after a reward toast so
 * the next test's scene load does not cut the toast's timers short.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The city jobs: each starts from the tap its prefab wires, on the booted game.
/// </summary>
[Collection("Game")]
public class CityJobsTests
{
    public CityJobsTests(GameFixture game)
    {
    }

    /// <summary>The plain city, the player holding what is given at user level 0.</summary>
    public static CityGUI City(long money = 0, long diamonds = 0)
    {
        // The city is entered first and the values set afterwards, so entering cannot overwrite
        // them.
        CityGUI city = GameFixture.EnterPlainCity();
        GC.game().money = money;
        GC.game().diamonds = diamonds;
        GC.game().userLevel = 0;
        GC.game().userExp = 0;
        return city;
    }

    /// <summary>Runs the action with the console captured, and gives back what the game logged.</summary>
    public static string Logged(Action action)
    {
        // The console is restored in finally, so a throwing action still leaves later output going
        // to the real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// Lets a claim's toast run out (its timers are the GC's, 1.3 s + 0.5 s at most), so the next
    /// scene load does not pull the toast away under them.
    /// </summary>
    public static void LetTheToastEnd()
    {
        // The wait is bounded by 3; the test fails if the toast is still active then.
        Assert.True(GameFixture.RunUntil(() => !CongratsUI.create().rewardToast.gameObject.activeSelf, 3));
    }

    /// <summary>Only the standard digger is owned and every stat of it is at level 0.</summary>
    public static void FreshDiggers()
    {
        // Every digger is locked first and the standard one unlocked again, so ownership no longer
        // depends on earlier tests.
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            GC.digger(i).lockDigger();
        }
        GC.digger(DiggerTypes.STANDARD).unlock();
    }

    [Fact]
    public void OpeningABuildingShowsItsPanelAndClosingItBringsTheCityBack()
    {
        City();
        (BuildingInMapType, Type)[] buildings =
        {
            (BuildingInMapType.BuildingGemsStore, typeof(GemsGUI)), (BuildingInMapType.BuildingActionsUpgrades, typeof(UpgradeItemsGUI)),
            (BuildingInMapType.BuildingBlacksmith, typeof(ForgeBuildingUI)), (BuildingInMapType.BuildingMarketplace, typeof(PlayerListGUI)),
            (BuildingInMapType.BuildingTeleport, typeof(ChoosePlayerAndMapGUI)), (BuildingInMapType.BuildingWorkshop, typeof(OurDiggerListUI)),
        };
        // Each building must open its own panel type, and closing it must put the city back on top
        // before the next building is tried.
        foreach ((BuildingInMapType building, Type panel) in buildings)
        {
            CitySC.get().openFromCity(building);
            Assert.IsType(panel, TORVORO.getActivePanel());
            TORVORO.getActivePanel().onClickClose();
            GameFixture.Top<CityGUI>();
        }
    }

    [Fact]
    public void TheRewardedAdPaysItsDiamondsAndItsButtonGoesAfterTheFifthToday()
    {
        CityGUI city = City();
        // The value is today's day number and a count of 4, so four ads count as watched today and
        // the next one is the fifth.
        PlayerPrefs.SetString("rewardsDaily", DateTime.Now.Ticks / TimeSpan.TicksPerDay + "|4");
        city.onShow();
        Assert.True(city.btnGameAds.activeSelf);
        city.onClickRewardsAds();
        Assert.Equal(TORVORO.data().getInt("diamondsPerRewardAds", 0), GC.game().diamonds);
        GameFixture.Top<GlobalRewardAchieveGUI>();
        TORVORO.getActivePanel().onClickClose();
        GameFixture.Top<CityGUI>();
        // After the fifth ad of the day the button is hidden.
        Assert.False(city.btnGameAds.activeSelf);
    }

    [Fact]
    public void TheProfileShowsTheUsersIdAndLevel()
    {
        CityGUI city = City();
        GC.game().userLevel = 2;
        GC.game().userExp = 70;
        GC.game().updateGlobalGiftDate();
        city.onClickUserPlayerPanel();
        UserPlayerGUI profile = GameFixture.Top<UserPlayerGUI>();
        Assert.Equal("ID: " + GC.game().userID, profile.lPlayerID.text);
        // The level label shows the stored level plus one: level 2 shows as 3.
        Assert.EndsWith(": 3", profile.lPlayerLevel.text);
        Assert.Equal("70 / 350", profile.lPlayerValueActualAndNeeded.text);
        // The bar shows the share of experience reached: 70 / 350 = 0.2.
        Assert.Equal(0.2f, profile.progressBarLevel.value, 3);
    }

    [Fact]
    public void UnlockingADiggerSpendsItsPriceAndWithoutTheMoneyOffersTheConversion()
    {
        FreshDiggers();
        City(money: 6000).onClickDiggers();
        PlayerListGUI list = GameFixture.Top<PlayerListGUI>();
        // Unlocking digger 0 spends its price: 6000 - 5000 leaves 1000.
        GameFixture.Button<BtnChoosePlayerScript>(list, 0).onClickedUnlockChoose();
        Assert.True(GC.digger(0).isDiggerUnlocked);
        Assert.Equal(1000, GC.game().money);
        GameFixture.RunFrames(1);
        // One frame later the unlocked digger's button has left the list.
        Assert.Null(GameFixture.Button<BtnChoosePlayerScript>(list, 0));

        // With 1000 coins digger 1 costs too much, so the conversion dialog opens and nothing is
        // unlocked or spent.
        GameFixture.Button<BtnChoosePlayerScript>(list, 1).onClickedUnlockChoose();
        GameFixture.Top<ConvertDialogUI>();
        Assert.False(GC.digger(1).isDiggerUnlocked);
        Assert.Equal(1000, GC.game().money);
    }

    [Fact]
    public void BrowsingTheOwnedDiggersChangesTheCityDigger()
    {
        FreshDiggers();
        GC.digger(0).unlock();
        GC.digger(2).unlock();
        City().onClickOurDiggers();
        OurDiggerListUI list = GameFixture.Top<OurDiggerListUI>();
        // Diggers 0 and 2 are owned besides the standard one. The card opens on digger 2 and makes
        // it the city digger.
        GameFixture.Button<BtnOurDiggerScript>(list, 2).onClickedDigger();
        PlayerCardGUI card = GameFixture.Top<PlayerCardGUI>();
        Assert.Equal(2, GC.cityDigger().diggerID);
        // Next goes from digger 2 to the standard digger.
        card.onClickedNextPlayer();
        Assert.Equal(DiggerTypes.STANDARD, GC.cityDigger().diggerID);
        // Two steps back reach digger 0, the first owned, where the back button is hidden.
        card.onClickedPrevPlayer();
        card.onClickedPrevPlayer();
        Assert.Equal(0, GC.cityDigger().diggerID);
        Assert.False(card.btnPrev.activeSelf);
    }

    [Fact]
    public void WithoutARunTheActiveDiggerOpensTheCityDiggersCard()
    {
        FreshDiggers();
        GC.digger(2).unlock();
        // The save is deleted and the game reloaded so no run exists; the active-digger button
        // then opens the city digger's card.
        TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
        TORVORO.instance().loadGame();
        CityGUI city = City();
        GC.setCityDigger(2);
        city.onClickOpenActiveDigger();
        PlayerCardGUI card = GameFixture.Top<PlayerCardGUI>();
        Assert.Equal(2, GC.cityDigger().diggerID);
        Assert.False(card.btnPrev.activeSelf);
    }

    [Fact]
    public void UpgradingAStatRaisesItsLevelForItsPrice()
    {
        FreshDiggers();
        City(money: 1000).onClickPlayerCard(DiggerTypes.STANDARD);
        PlayerCardGUI card = GameFixture.Top<PlayerCardGUI>();
        // Tab 1 of the card holds the stat upgrades, with one button per stat id.
        GameFixture.Button<BtnUpgradeDiggerScript>(card.getTab(1), (int)GameIds.Ico_Fuel_Max).onClickedButton();
        UpdatePreviewDiggerGUI preview = GameFixture.Top<UpdatePreviewDiggerGUI>();
        preview.onClickedUpdate();
        Assert.Equal(1, GC.cityDigger().levelArray[(int)GameIds.Ico_Fuel_Max]);
        // One level of maximum fuel costs 450.
        Assert.Equal(1000 - 450, GC.game().money);
    }

    [Fact]
    public void RaisingTheDiggerLevelAtItsThresholdTakesTheLevelsPrice()
    {
        FreshDiggers();
        // All five stats at level 1 reach the threshold that shows the digger-level button.
        for (int stat = 0; stat < 5; stat++)
        {
            GC.digger(DiggerTypes.STANDARD).levelArray[stat] = 1;
        }
        City(money: 1500).onClickPlayerCard(DiggerTypes.STANDARD);
        DiggerStatsGUI stats = (DiggerStatsGUI)((PlayerCardGUI)TORVORO.getActivePanel()).getTab(0);
        Assert.True(stats.btnUpdate.gameObject.activeSelf);
        stats.onClickedUpdatePlayer();
        Assert.Equal(1, GC.cityDigger().getCurrentLevel());
        // Digger level 1 costs 1000: 1500 leaves 500.
        Assert.Equal(500, GC.game().money);
        GameFixture.Top<DialogShowUpdatesDataGUI>();
    }

    [Fact]
    public void AnActionItemUnlocksForDiamondsAtItsLevelAndLevelsUpToItsMaximum()
    {
        CityGUI city = City(diamonds: 200);
        GC.game().userLevel = 1;
        // User level 1 is set and item 1 is locked at level 0 before the items panel opens.
        GC.game().unlockedActions[1] = 0;
        GC.game().actionLevels[1] = 0;
        city.onClickItems();
        BtnUpgradeItemsScript bomb = GameFixture.Button<BtnUpgradeItemsScript>(TORVORO.getActivePanel(), 1);
        // Unlocking takes 20 diamonds: 200 leaves 180.
        bomb.onClickedUnlockedButton();
        Assert.True(GC.game().isUnlockedAction((GameIds)1));
        Assert.Equal(180, GC.game().diamonds);
        // Five taps try five level-ups. Four succeed and the fifth does nothing, since level 4 is
        // the maximum.
        for (int tap = 0; tap < 5; tap++)
        {
            bomb.onClickedButton();
        }
        Assert.Equal(4, GC.game().getActionLevelForId((GameIds)1));
        // Each level costs ten diamonds more than the last: 10 + 20 + 30 + 40 = 100, leaving 80.
        Assert.Equal(180 - 10 - 20 - 30 - 40, GC.game().diamonds);
        Assert.True(bomb.goFull.activeSelf);
    }

    [Fact]
    public void ClaimingTheAvailableRewardDayCreditsItAndMarksItClaimed()
    {
        CityGUI city = City();
        // Set 0, no day claimed and no wait make day 0 claimable.
        GC.game().activeRewardSet = 0;
        GC.game().rewardStates = new byte[DiggerGameConfig.REWARD_DAYS];
        GC.game().nextRewardTimeInSec = 0;
        city.onClickRewards();
        RewardGUI rewards = GameFixture.Top<RewardGUI>();
        BtnRewardScript first = GameFixture.Button<BtnRewardScript>(rewards, 0);
        Assert.True(first.available.activeSelf);
        first.onClickedClaim();
        Assert.Equal(GameData.getActiveRewardFor(0).rewards_value, GC.game().money);
        Assert.Equal(RewardTypes.RewardClaimed, GC.game().getRewardsState(0));
        Assert.True(first.claimed.activeSelf);
        // Claiming day 0 leaves day 1 locked.
        Assert.True(GameFixture.Button<BtnRewardScript>(rewards, 1).locked.activeSelf);
        LetTheToastEnd();
    }

    [Fact]
    public void FreeMoneyAndThePacksPayTheirAmountGrownByTheUserLevel()
    {
        CityGUI city = City(diamonds: 20);
        GC.game().userLevel = 2;
        // Zeroed free-reward times mean no wait is running, so both the free money and the packs
        // can be claimed.
        GC.game().freeRewardTimeInSec = new long[4];
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("reward_new_" + i, 0);
        }
        // A pack taken before is claimable again once no free-reward wait runs.
        PlayerPrefs.SetInt("reward_new_1", 1);
        city.onClickMoney();
        MoneyGUI panel = GameFixture.Top<MoneyGUI>();
        Assert.True(((BtnPacksScript)panel.moneyInsideUI.buttonsBuying[1]).btnClaim.GetComponent<UIButton>().isEnabled);
        panel.onClaimFreeMoney();
        // Free money pays 605 at user level 2.
        Assert.Equal(605, GC.game().money);
        panel.moneyInsideUI.buttonsBuying[1].onClickedButton();
        // Pack 1 spends all 20 diamonds and pays 2420 at user level 2.
        Assert.Equal(605 + 2420, GC.game().money);
        Assert.Equal(0, GC.game().diamonds);
        LetTheToastEnd();
    }

    [Fact]
    public void StorePurchasesCreditNothingUnpaidAndTheProductOncePaid()
    {
        CityGUI city = City();
        GC.game().areAdsAvailable = true;
        city.onClickDiamonds();
        // Pack 0 is the first diamond pack; its amount comes from row 0, column 0 of
        // diamondsPacks.
        BtnDiamondsScript pack = (BtnDiamondsScript)((DiamondsGUI)TORVORO.getActivePanel().getTab(0)).buttonsBuying[0];
        PauseGUI pause = PauseGUI.create();
        // The store's test answer starts unpaid, so neither the pack nor ad removal credits
        // anything.
        pack.onClickedBuy();
        pause.onClickedRemoveAds();
        Assert.Equal(0, GC.game().diamonds);
        Assert.True(GC.game().areAdsAvailable);
        // The paid answer is a static flag; finally turns it off again and makes ads available, so
        // other tests see the defaults.
        try
        {
            EasyMobile.InAppPurchasing.TestAnswerPaid = true;
            pack.onClickedBuy();
            Assert.Equal(TORVORO.data().getIArrayValue("diamondsPacks", 0, 0), GC.game().diamonds);
            pause.onClickedRemoveAds();
            Assert.False(GC.game().areAdsAvailable);
        }
        finally
        {
            EasyMobile.InAppPurchasing.TestAnswerPaid = false;
            GC.game().areAdsAvailable = true;
        }
        City().onClickSettings();
        SettingsMainGUI settings = (SettingsMainGUI)TORVORO.getActivePanel().getTab(0);
        // Restoring purchases fails here, and the only sign of that is the logged line.
        Assert.Contains("Restore purchases: failed", Logged(settings.onClickedRestorePurchases));
    }

    [Fact]
    public void ThePillsButtonOpensTheShopOnItsMoneyPacks()
    {
        CityGUI city = City(diamonds: 20);
        GC.game().userLevel = 2;
        city.onClickPills();
        GemsGUI shop = GameFixture.Top<GemsGUI>();
        // The shop opens on tab 1, the money packs, with tab 0 hidden.
        Assert.False(shop.tabs[0].gameObject.activeSelf);
        DiamondsGUI packs = Assert.IsType<DiamondsGUI>(shop.tabs[1]);
        Assert.True(packs.gameObject.activeSelf);
        // The same pack at user level 2 pays 2420 for the 20 diamonds, as from the money panel.
        packs.buttonsBuying[1].onClickedButton();
        Assert.Equal(2420, GC.game().money);
        Assert.Equal(0, GC.game().diamonds);
        LetTheToastEnd();
    }

    [Fact]
    public void TheWorldDialogListsThreeWorldsAndPickingIceKeepsWorldZero()
    {
        City();
        ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();
        choose.onClickedChangeWorld();
        WorldGUI dialog = GameFixture.Top<WorldGUI>();
        Assert.Equal(3, dialog.worlds.Length);
        // Only world 0 can be played; the others say soon.
        Assert.False(dialog.worlds[1].objUnlocked.activeSelf);
        Assert.True(dialog.worlds[2].objSoon.activeSelf);
        // Tapping play on world 0 returns to the same choose panel with ice selected.
        dialog.worlds[0].objUnlocked.transform.Find("play").GetComponent<UIButton>().OnClick();
        Assert.Same(choose, GameFixture.Top<ChoosePlayerAndMapGUI>());
        Assert.Equal((int)World.ice, choose.getSelectedWorld());
    }

    [Fact]
    public void PayingAPriceDeductsWhenAffordableElseConvertsDiamondsIntoTheMissingCoins()
    {
        City(money: 3000, diamonds: 100);
        bool? paid = null;
        // An affordable price is deducted at once and returns true. The callback is not called, so
        // paid is still null after both calls.
        Assert.True(GUtils.tryToBuyForMoney(1000, ok => paid = ok));
        Assert.Equal(2000, GC.game().money);
        Assert.False(GUtils.tryToBuyForMoney(10000, ok => paid = ok));
        // An unaffordable price returns false and opens the conversion dialog without calling the
        // callback.
        Assert.Null(paid);
        ConvertDialogUI convert = GameFixture.Top<ConvertDialogUI>();
        // Confirming the conversion calls the callback with true.
        convert.onClickedBuy();
        Assert.True(paid);
        Assert.Equal(0, GC.game().money);
        // The missing 8000 coins cost 20 diamonds, and the 2000 coins held are spent too, leaving
        // 0.
        Assert.Equal(100 - 20, GC.game().diamonds);
    }
}

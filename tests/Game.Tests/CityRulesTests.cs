/*
 * Xunit tests that check the rules under the city screens against the booted game shared through
 * the "Game" collection: opening locks, interstitial and rewarded-ad limits, leaderboard
 * throttling, badge refresh, upgrade and level costs, daily and free rewards, store packs,
 * currency conversion and value changes. Each test builds its own state with CityJobsTests.City or
 * FreshDiggers and by writing GC.game() fields or PlayerPrefs keys directly. It then drives the
 * panels through their click handlers and reads the result back from the config and the panel on
 * top. Since the game is shared, tests that change global switches put them back afterwards.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the city jobs rest on (see CityJobsTests).
/// </summary>
[Collection("Game")]
public class CityRulesTests
{
    /// <summary>
    /// xUnit passes in the collection's shared GameFixture; the booted game lives there, so the
    /// constructor keeps nothing and tests in the collection run one after another on the same
    /// state.
    /// </summary>
    public CityRulesTests(GameFixture game)
    {
    }

    [Fact]
    public void NoCityButtonOpensAPanelWhileTheOpeningLockHolds()
    {
        CityGUI city = CityJobsTests.City();
        // The mine opens nothing; an unavailable building shows a notice and locks opening for 200 ms.
        CitySC.get().openFromCity(BuildingInMapType.BuildingMine);
        // Top asserts the city is still the top panel, which shows the mine request opened
        // nothing.
        GameFixture.Top<CityGUI>();
        CitySC.get().openFromCity(BuildingInMapType.BuildingUnavalable);
        TORVORODialogBase notice = GameFixture.Top<TORVORODialogBase>();
        // This request falls inside the opening lock, so the notice must stay the active panel.
        CitySC.get().openFromCity(BuildingInMapType.BuildingGemsStore);
        Assert.Same(notice, TORVORO.getActivePanel());
        notice.onClickClose();
        // After the notice closes, these three buttons are still blocked by the lock, so the city
        // stays on top.
        city.onClickItems();
        city.onClickDiggers();
        city.onClickForge();
        GameFixture.Top<CityGUI>();
        // The lock clears by itself within two seconds of run time.
        Assert.True(GameFixture.RunUntil(() => CitySC.get().isUnlockedOpeningUI, 2));
    }

    [Fact]
    public void AnInterstitialShowsOnlyAfterEightSessionsAndFiveMinutes()
    {
        CityJobsTests.City();
        GC.game().areAdsAvailable = true;
        GameAds.get().forceOpenNormalAds();
        // The count is read first so that interstitials shown by earlier tests do not matter.
        int shown = EasyMobile.Advertising.ShownInterstitial;
        int ends = 0;
        for (int session = 0; session < 8; session++)
        {
            GC.get().showGameAds(() => ends++);
        }
        // Eight sessions are not enough, so no interstitial has been shown yet.
        Assert.Equal(shown, EasyMobile.Advertising.ShownInterstitial);
        // Backdating the last show to the ad gap plus one second meets the five-minute rule for
        // the ninth call.
        PlayerPrefs.SetString("TORVOROAdsLastShow", "" + (TORVOROUtils.getTimeInMiliseconds() - TORVOROConst.timeBetweenAdsInMs - 1000));
        GC.get().showGameAds(() => ends++);
        Assert.Equal(shown + 1, EasyMobile.Advertising.ShownInterstitial);
        // The callback runs on every call, shown or not: 8 + 1 = 9.
        Assert.Equal(9, ends);

        GC.game().areAdsAvailable = false;
        // The last show is reset to 0, so only the unavailable flag can stop these nine calls.
        PlayerPrefs.SetString("TORVOROAdsLastShow", "0");
        for (int session = 0; session < 9; session++)
        {
            GC.get().showGameAds(() => ends++);
        }
        // The flag is restored before the asserts, so a failing assert cannot leave ads off for
        // later tests.
        GC.game().areAdsAvailable = true;
        Assert.Equal(shown + 1, EasyMobile.Advertising.ShownInterstitial);
        // Nine more calls end without an ad: 9 + 9 = 18.
        Assert.Equal(18, ends);
    }

    [Fact]
    public void TheRewardedAdCountStartsAgainOnAnotherDay()
    {
        CityGUI city = CityJobsTests.City();
        // The key holds a day number and a count, as "day|count"; the day is whole days of local
        // time.
        long today = DateTime.Now.Ticks / TimeSpan.TicksPerDay;
        PlayerPrefs.SetString("rewardsDaily", today + "|5");
        city.onShow();
        // Five rewarded ads already watched today hide the button.
        Assert.False(city.btnGameAds.activeSelf);
        PlayerPrefs.SetString("rewardsDaily", (today - 1) + "|5");
        city.onShow();
        Assert.True(city.btnGameAds.activeSelf);
        // A count stored for an earlier day is rewritten as today with 0, which shows the button
        // again.
        Assert.Equal(today + "|0", PlayerPrefs.GetString("rewardsDaily", ""));
    }

    [Fact]
    public void TheLeaderboardsAreSentAtMostOnceInFiveMinutes()
    {
        // Without the stored minute, the first update sends at once.
        PlayerPrefs.DeleteKey("getLastLeaderboardsUpdateInMinutes");
        Assert.Contains("Finished sending", CityJobsTests.Logged(LeaderboardsUtils.update));
        string again = CityJobsTests.Logged(LeaderboardsUtils.update);
        Assert.Contains("Skip leaderboards updates", again);
        // The second update within five minutes is skipped before anything is posted.
        Assert.DoesNotContain("posted", again);
    }

    [Fact]
    public void TheCityRechecksItsBadgesEveryMinute()
    {
        CityGUI city = CityJobsTests.City();
        GameData.FreeRewardIDs money = GameData.FreeRewardIDs.Money;
        // Claiming starts the reward's timer, so badge 1 (money) is off.
        GC.game().claimFreeRewardAndSetFor(money);
        city.onShow();
        Assert.False(city.badges[1].icoBadge.activeSelf);
        // The timer ran out a second ago, yet the badge waits for the city's next once-a-minute
        // check.
        GC.game().freeRewardTimeInSec[(int)money] = TORVOROUtils.getTimeInSeconds() - 1;
        UnityHost.RunFrame(30f);
        // After 30 seconds the check has not run yet.
        Assert.False(city.badges[1].icoBadge.activeSelf);
        UnityHost.RunFrame(31f);
        // After 61 seconds in all the minute check has run and lit the badge.
        Assert.True(city.badges[1].icoBadge.activeSelf);
    }

    [Fact]
    public void AStatUpgradeCostsMoreEachTimeByTheStarsAndStopsAtTheLevelsCaps()
    {
        CityJobsTests.FreshDiggers();
        GC.digger(DiggerTypes.COBRA_H5000_QualityRock).unlock();
        CityJobsTests.City(money: 10000).onClickPlayerCard(DiggerTypes.COBRA_H5000_QualityRock);
        PlayerCardGUI card = GameFixture.Top<PlayerCardGUI>();
        GameFixture.Button<BtnUpgradeDiggerScript>(card.getTab(1), (int)GameIds.Ico_Fuel_Max).onClickedButton();
        UpdatePreviewDiggerGUI preview = GameFixture.Top<UpdatePreviewDiggerGUI>();
        preview.onClickedUpdate();
        preview.onClickedUpdate();
        // Two buys at 450 and 670, each times 3/2 in integer arithmetic: 10000 − 675 − 1005 =
        // 8320.
        Assert.Equal(10000 - 450 * 3 / 2 - 670 * 3 / 2, GC.game().money);
        Assert.Equal(2, GC.cityDigger().levelArray[(int)GameIds.Ico_Fuel_Max]);
        // Digger level 0 allows stat level 2 at most: the buy button gives way to the level needed.
        Assert.False(preview.btnUpgrade.activeSelf);
        // The preview shows "2", the level the cap needs, in place of the buy button.
        Assert.Equal("2", preview.lNeedDiggerLevel.text);

        // Three Life_Max levels bring the total to 2 + 3 = 5.
        GC.cityDigger().levelArray[(int)GameIds.Ico_Life_Max] = 3;
        preview.onClickedUpdate();
        // The money is still 8320, so the capped click charged nothing.
        Assert.Equal(10000 - 675 - 1005, GC.game().money);
        Assert.Equal(5, GC.cityDigger().getCurrentUpgrades());
    }

    [Fact]
    public void TheDiggerLevelButtonShowsOnlyAtTheThresholdAndAShortfallKeepsTheLevel()
    {
        CityJobsTests.FreshDiggers();
        PlayerDiggerSettings digger = GC.digger(DiggerTypes.STANDARD);
        // Raw level slots are set here; the button stays hidden until slot 3 also reaches 1.
        digger.levelArray[40] = 1;
        digger.levelArray[0] = 4;
        digger.levelArray[1] = 4;
        digger.levelArray[2] = 1;
        CityJobsTests.City(money: 2000).onClickPlayerCard(DiggerTypes.STANDARD);
        DiggerStatsGUI stats = (DiggerStatsGUI)((PlayerCardGUI)TORVORO.getActivePanel()).getTab(0);
        Assert.False(stats.btnUpdate.gameObject.activeSelf);
        digger.levelArray[3] = 1;
        // onShowUpdate evaluates the threshold again after the direct change.
        stats.onShowUpdate();
        Assert.True(stats.btnUpdate.gameObject.activeSelf);

        // With 2000 coins the price is not met, so a conversion dialog opens; cancelling it
        // charges nothing.
        stats.onClickedUpdatePlayer();
        ((ConvertDialogUI)TORVORO.getActivePanel()).onClickedCancel();
        Assert.Equal(1, digger.getCurrentLevel());
        Assert.Equal(2000, GC.game().money);
        GC.game().diamonds = 5;
        // Five diamonds cover the shortfall: both coins and diamonds end at 0 and the level rises
        // to 2.
        stats.onClickedUpdatePlayer();
        Assert.Equal(2, digger.getCurrentLevel());
        Assert.Equal(0, GC.game().money);
        Assert.Equal(0, GC.game().diamonds);
    }

    [Fact]
    public void AnActionBelowItsLevelShowsTheLevelNeededThenItsLock()
    {
        CityGUI city = CityJobsTests.City(diamonds: 10);
        // Action 1 is set to locked at level 0 so both of its blocked states can show.
        GC.game().unlockedActions[1] = 0;
        GC.game().actionLevels[1] = 0;
        city.onClickItems();
        BtnUpgradeItemsScript bomb = GameFixture.Button<BtnUpgradeItemsScript>(TORVORO.getActivePanel(), 1);
        Assert.True(bomb.goRequired.activeSelf);
        // At the starting user level the button shows the required level, "2".
        Assert.Equal("2", bomb.requiredLevelLabel.text);
        GC.game().userLevel = 1;
        // refresh reads the user level again; here it switches the button to its lock state.
        bomb.refresh();
        Assert.True(bomb.goLocked.activeSelf);
    }

    [Fact]
    public void TheNextRewardDayOpensAfterTheWaitAndTheCycleStartsAgainOnceAllAreClaimed()
    {
        CityGUI city = CityJobsTests.City();
        GC.game().activeRewardSet = 0;
        GC.game().rewardStates = new byte[DiggerGameConfig.REWARD_DAYS];
        GC.game().rewardStates[0] = (byte)RewardTypes.RewardClaimed;
        // Day 0 is claimed and the next day opens in 100 seconds, so day 1 shows as locked.
        GC.game().nextRewardTimeInSec = TORVOROUtils.getTimeInSeconds() + 100;
        city.onClickRewards();
        Assert.True(GameFixture.Button<BtnRewardScript>(TORVORO.getActivePanel(), 1).locked.activeSelf);
        TORVORO.getActivePanel().onClickClose();
        // Once the wait is over, day 1 shows as available.
        GC.game().nextRewardTimeInSec = 0;
        city.onClickRewards();
        Assert.True(GameFixture.Button<BtnRewardScript>(TORVORO.getActivePanel(), 1).available.activeSelf);
        TORVORO.getActivePanel().onClickClose();

        for (int day = 0; day < DiggerGameConfig.REWARD_DAYS; day++)
        {
            GC.game().claimReward(day);
        }
        GC.game().nextRewardTimeInSec = 0;
        city.onClickRewards();
        // With every day claimed, opening the panel moves to reward set 1 and starts again at day
        // 0.
        Assert.Equal(1, GC.game().activeRewardSet);
        Assert.True(GameFixture.Button<BtnRewardScript>(TORVORO.getActivePanel(), 0).available.activeSelf);
    }

    [Fact]
    public void TheFreePackWaitsForItsTimer()
    {
        CityGUI city = CityJobsTests.City();
        GC.game().userLevel = 20;
        // Zeroed timers make every free reward claimable right away.
        GC.game().freeRewardTimeInSec = new long[4];
        PlayerPrefs.SetInt("reward_new_0", 0);
        city.onClickMoney();
        DiamondsGUI packs = ((MoneyGUI)TORVORO.getActivePanel()).moneyInsideUI;
        UIButton free = ((BtnDailyFreePackScript)packs.buttonsBuying[0]).btnClaim.GetComponent<UIButton>();
        ((MoneyGUI)TORVORO.getActivePanel()).onClaimFreeMoney();
        // The amount grows by level at most 12 times.
        Assert.Equal(1563, GC.game().money);
        // The claim restarts the pack's timer and disables its button.
        Assert.False(free.isEnabled);
        // One frame that runs a second past the configured wait enables the button again.
        UnityHost.RunFrame(TORVORO.data().getInt("freeRewardTimeInSec", 0) + 1);
        Assert.True(free.isEnabled);
        // The default of 1 makes the assert prove the "new" flag is still stored as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("reward_new_0", 1));
    }

    [Fact]
    public void TheMegaAndMultiPacksCreditWhatTheyHold()
    {
        CityJobsTests.City().onClickDiamonds();
        // Pills and wood are zeroed so the packs' contents can be read off exactly.
        GC.game().pills = 0;
        GC.game().wood = 0;
        DiamondsGUI store = (DiamondsGUI)TORVORO.getActivePanel().getTab(0);
        try
        {
            // The flag makes store purchases answer as paid; finally clears it so later tests are
            // not paid by mistake.
            EasyMobile.InAppPurchasing.TestAnswerPaid = true;
            ((BtnCustomDiamondScript)store.buttonsBuying[1]).onClickedBuy();
            // One frame passes between the two purchases.
            GameFixture.RunFrames(1);
            ((BtnMultiPackScript)store.buttonsBuying[2]).onClickedBuy();
        }
        finally
        {
            EasyMobile.InAppPurchasing.TestAnswerPaid = false;
        }
        Assert.Equal(5000 + 200, GC.game().diamonds);
        Assert.Equal(20000, GC.game().money);
        Assert.Equal(5, GC.game().pills);
        Assert.Equal(5, GC.game().wood);
        GameFixture.Top<GlobalRewardAchieveGUI>();
    }

    [Fact]
    public void TheConversionChargesLessPastItsFirstStepAtLeastOneDiamondAndOpensTheShopWhenShort()
    {
        CityJobsTests.City(money: 0, diamonds: 400);
        bool? paid = null;
        GUtils.tryToBuyForMoney(250000, ok => paid = ok);
        ((ConvertDialogUI)TORVORO.getActivePanel()).onClickedBuy();
        Assert.True(paid);
        // 250000 coins with none in hand cost 385 diamonds, 400 − 385 = 15.
        Assert.Equal(400 - 385, GC.game().diamonds);

        GC.game().money = 999;
        GUtils.tryToBuyForMoney(1000, ok => paid = ok);
        ((ConvertDialogUI)TORVORO.getActivePanel()).onClickedBuy();
        Assert.Equal(0, GC.game().money);
        // A one-coin shortfall still costs one diamond: 15 − 1 = 14, and the 1000 are spent.
        Assert.Equal(14, GC.game().diamonds);

        paid = null;
        GUtils.tryToBuyForMoney(250000, ok => paid = ok);
        ConvertDialogUI convert = (ConvertDialogUI)TORVORO.getActivePanel();
        // 14 diamonds cannot cover 385, so the buy opens the gem shop.
        convert.onClickedBuy();
        GameFixture.Top<GemsGUI>().onClickClose();
        // Closing the shop does not answer; only cancelling the conversion answers false, and
        // nothing is charged.
        Assert.Null(paid);
        convert.onClickedCancel();
        Assert.False(paid);
        Assert.Equal(14, GC.game().diamonds);
    }

    [Fact]
    public void ShortDiamondsOrWoodOpenTheShopWhichAnswersNotBought()
    {
        CityJobsTests.City(diamonds: 5);
        GC.game().wood = 0;
        bool? paid = null;
        // 5 diamonds are short of 10, so the call returns false and opens the shop; the answer
        // comes when the shop closes.
        Assert.False(GUtils.tryToBuyForDiamonds(10, ok => paid = ok));
        GameFixture.Top<GemsGUI>().onClickClose();
        Assert.False(paid);
        paid = null;
        Assert.False(GUtils.tryToBuyForWoods(1, ok => paid = ok));
        GameFixture.Top<GemsGUI>().onClickClose();
        Assert.False(paid);
        GC.game().wood = 3;
        Assert.True(GUtils.tryToBuyForWoods(1, ok => paid = true));
        Assert.True(GUtils.tryToBuyForDiamonds(5, ok => paid = true));
        Assert.Equal(2, GC.game().wood);
        Assert.Equal(0, GC.game().diamonds);
        // paid is still false from the wood check, so the callbacks on these two successful buys
        // did not run.
        Assert.False(paid);
    }

    [Fact]
    public void ChangingAValueStopsAtZeroAndExperienceLevelsTheUserUp()
    {
        CityJobsTests.City(money: 100);
        GC.game().pills = 2;
        // Losses larger than the stock leave each value at zero.
        GUtils.changeValueFor(GameIds.Ico_Coins, -500);
        GUtils.changeValueFor(GameIds.Ico_Pills, -5);
        GUtils.changeValueFor(GameIds.Ico_Diamonds, -1);
        Assert.Equal(0, GC.game().money);
        Assert.Equal(0, GC.game().pills);
        Assert.Equal(0, GC.game().diamonds);
        // With no run, a reward for the run is refused.
        PlayerController.get().clearWorld();
        try
        {
            // With the world cleared, a run value such as fuel is refused with a log message.
            Assert.Contains("No active game for reward", CityJobsTests.Logged(() => GUtils.changeValueFor(GameIds.Ico_Fuel, 10)));
        }
        finally
        {
            // The run is loaded again even if the assert fails, because later tests need it.
            PlayerController.get().load();
        }

        GC.game().userExp = 90;
        // 90 + 400 = 490 exp; levels 1 and 2 cost 100 and 200, leaving 190 at level 2.
        GUtils.changeValueFor(GameIds.Ico_Exp, 400);
        Assert.Equal(2, GC.game().getUserLevel());
        Assert.Equal(490 - 100 - 200, GC.game().userExp);
        // Diamonds were 0 after the losses above, so each of the two level-ups paid
        // diamondsPerLevel.
        Assert.Equal(2 * TORVORO.data().getInt("diamondsPerLevel", 0), GC.game().diamonds);
        GameFixture.Top<NewLevelPanelUI>();
    }
}

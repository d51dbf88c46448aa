/*
 * Developer panel whose click handlers edit the save data directly. They add or zero money,
 * diamonds and wood, lock, unlock or max out diggers, set the user level, clear achievements,
 * switch the ads flag, show an ad, and test online save and load. Most handlers end with
 * GC.get().saveConfig(), and the currency handlers also call refreshCounters so the shown totals
 * match. The full reset instead wipes PlayerPrefs and the persistent data folder and then quits
 * the application.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;
using System.IO;

public class DeveloperUI : TORVOROGuiPanelInterface
{
    public void onClickedTestLoading()
    {
        GC.get().loadOnlineGameState();
    }
    public void onClickedTestSaving()
    {
        GC.get().saveOnlineGameState();
    }
    public void onClickedAddMoney()
    {
        // Each add handler raises one currency by a fixed amount, then saves and refreshes
        // counters in that order.
        GC.game().money += 650000;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedAddDiamond()
    {
        GC.game().diamonds += 9000;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedAddWoods()
    {
        GC.game().wood += 5000;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedResetMoney()
    {
        GC.game().money = 0;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedResetDiamond()
    {
        GC.game().diamonds = 0;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedResetWoods()
    {
        GC.game().wood = 0;
        GC.get().saveConfig();
        GC.get().refreshCounters();
    }
    public void onClickedReset()
    {
        // Both stores are cleared: all PlayerPrefs keys, and then the whole persistent data
        // directory, deleted recursively with everything under it.
        PlayerPrefs.DeleteAll();

        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        dir.Delete(true);

        GC.get().refreshCounters();
        Application.Quit();
    }
    public void onClickedResetTutorial()
    {
        // Sets the four tutorial keys to -1 in PlayerPrefs only; saveConfig is not called here.
        PlayerPrefs.SetInt("tutorial_key", -1);
        PlayerPrefs.SetInt("gameTutorial", -1);
        PlayerPrefs.SetInt("cityTutorial", -1);
        PlayerPrefs.SetInt("baseTutorial", -1);
    }
    public void onClickedOnAds()
    {
        GC.game().areAdsAvailable = true;
        GC.get().saveConfig();
    }
    public void onClickedOffAds()
    {
        GC.game().areAdsAvailable = false;
        GC.get().saveConfig();
    }

    public void onClickedUnlockedDiggers()
    {
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            GC.digger(i).unlock();
        }
        GC.get().saveConfig();
    }
    public void onClickedLockDiggers()
    {
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            // Every digger is locked and then the standard digger is unlocked again, so afterward
            // it is the only unlocked digger.
            GC.digger(i).lockDigger();
        }
        GC.digger(DiggerTypes.STANDARD).unlock();
        GC.get().saveConfig();
    }
    public void onClickedFullLevelDiggers()
    {
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            // Gives at most 20 upgrades per digger, and stops early as soon as
            // canWeUpdateDiggerToTheNewLevel returns false.
            for (int j = 0; j < 20; j++)
            {
                if (!GC.digger(i).canWeUpdateDiggerToTheNewLevel())
                {
                    break;
                }
                GC.digger(i).upgradeDiggerLevel();
            }
        }
        GC.get().saveConfig();
    }

    public void onClickedAddLevel()
    {
        // userExp is set to 100 rather than added to, and the level goes up by one.
        GC.game().userExp = 100;
        GC.game().userLevel++;
        GC.get().saveConfig();
    }

    public void onClickedResetLevel()
    {
        GC.game().userExp = 0;
        GC.game().userLevel = 0;
        GC.get().saveConfig();
    }

    public void onClickedClearAchievement()
    {
        AchievementsUtils.resetAchievement();
        GC.get().saveConfig();
    }

    public void onClickedShowAds()
    {
        // Closes the settings panel before the ad plays; delegateEndAds reopens it on tab 3 once
        // the ad ends.
        SettingsGUI.create().onHide();
        GameAds.get().delegateEndAds = () =>
        {
            SettingsGUI.create().onShow().openTab(3);
        };
        GameAds.get().forceOpenNormalAds();
    }
}

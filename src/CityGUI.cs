/*
 * Runs the city hub screen: each show refreshes the badges, the active digger, the rewarded-ad
 * button and the load button, and LateUpdate rechecks badges every 60 seconds of unscaled time.
 * Most click handlers open a sub-panel through CitySC and register a close delegate that calls
 * onShow, so closing any sub-panel returns to the city. onShow and onHide switch CitySC's HUDs on
 * and off, which is why handlers that hide the city first still come back through onShow. The
 * rewarded-ad handler chains GameAds, a diamond grant and a reward popup.
 */
using UnityEngine;

public class CityGUI : TORVOROShareInterface
{
    public GameObject btnRewardForTutorial;
    public GameObject btnLoadGame;
    public BadgeScript[] badges;
    public ActiveDiggerScript activeDigger;
    public GameObject btnGameAds;
    /// <summary>
    /// Seconds left until the next periodic badge check; set back to 60 on every show and after
    /// each check.
    /// </summary>
    private float currentTime = 60;

    public static CityGUI create()
    {
        return TORVOROGuiPanelInterface.create<CityGUI>("Panels/City/CityUI", "CityUI");
    }

    public override void onShowUpdate()
    {
        base.onShowUpdate();
        Time.timeScale = 1;

        // Restarting the countdown here means the badges checked just below are not rechecked by
        // LateUpdate for another full minute.
        currentTime = 60;
        for (var i = 0; i < badges.Length; i++)
        {
            if (badges[i] != null)
            {
                badges[i].checkBadge();
            }
        }

        activeDigger.refreshDigger();

        // The ad button shows only when the ad policy allows rewarded ads and GameAds also reports
        // one ready; every other combination hides it.
        if (AdvertiseUtils.canShowRewardsAds())
        {
            if (GameAds.get().isRewardAdsAvailable())
            {
                btnGameAds.SetActive(true);
            }
            else
            {
                btnGameAds.SetActive(false);
            }
        }
        else
        {
            btnGameAds.SetActive(false);
        }

        // Continue is offered only when a save named gameSave exists under saves/.
        if (TORVOROFilesUtils.ExistSave("gameSave", "saves/"))
        {
            btnLoadGame.SetActive(true);
        }
        else
        {
            btnLoadGame.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // Unscaled time keeps the countdown moving even while timeScale is 0.
        currentTime -= Time.unscaledDeltaTime;
        if (currentTime < 0)
        {
            TORVOROBaseAbstract.d("Checking badges...");
            for (var i = 0; i < badges.Length; i++)
            {
                if (badges[i] != null)
                {
                    badges[i].checkBadge();
                }
            }

            currentTime = 60;
        }
    }

    public void onClickNextNewGame()
    {
        //forget where loaded game. start new,
        var panel = ChoosePlayerAndMapGUI.create();
        panel.showNextMapAsActive();
        panel.onShow();
        // Closing the player and map chooser returns to the city, whatever the result.
        panel.setDelegateWithReturn((int dialogId, TORVORODialogButtonType dialog, object returnObj) =>
        {
           onShow();
        });
    }

    public void onClickContinue()
    {
        GC.get().loadOurGame();
    }

    public void onClickOurDiggers()
    {
        var panel = CitySC.get().openOurDiggers();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickUserPlayerPanel()
    {

        var panel = UserPlayerGUI.create();
        panel.onShow();
        GC.get().checkGifts();
    }

    public void onClickSettings()
    {
        var panel = CitySC.get().openSettings();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickDiamonds()
    {
        onHide();
        badges[0].selectedBadge();
        var panel = CitySC.get().openDiamonds();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickMoney()
    {
        onHide();
        // The money badge is marked selected only while no free money reward is waiting; otherwise
        // it is left as it is.
        if (GC.game().isFreeRewardAvailableFor(GameData.FreeRewardIDs.Money) == false)
        {
            badges[1].selectedBadge();
        }
        var panel = CitySC.get().openMoney();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickPills()
    {
        onHide();
        var panel = CitySC.get().openPills();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickPlayerCard(int diggerToOpen)
    {
        var panel = CitySC.get().getPlayerCard();
        panel.setShowDiggerWithID(diggerToOpen);
        panel.setShowOnlyActiveDigger(false);
        var gui = CitySC.get().openPlayerCard();
        gui.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();
        });
    }

    public void onClickOpenActiveDigger()
    {
        var panel = CitySC.get().getPlayerCard();
        // Uses the digger of the running world when one exists, otherwise the city's current
        // digger.
        panel.setShowDiggerWithID(PlayerController.world() != null ? PlayerController.world().diggerSettingsId : GC.cityDigger().diggerID);
        panel.setShowOnlyActiveDigger(true);

        var gui = CitySC.get().openPlayerCard();
        gui.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickRewards()
    {
        var panel = CitySC.get().openRewards();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickItems()
    {
        // Items, diggers and forge ignore clicks until CitySC has unlocked opening UI.
        if (CitySC.get().isUnlockedOpeningUI == false)
        {
            return;
        }

        var panel = CitySC.get().openItems();
        panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            onShow();

        });
    }

    public void onClickLeaders()
    {
        GC.get().showLeaderboards();
    }

    public void onClickDiggers()
    {
        if (CitySC.get().isUnlockedOpeningUI == false)
        {
            return;
        }

        var panel = CitySC.get().openDiggers();
        panel.setDelegateWithReturn((int dialogId, TORVORODialogButtonType dialog, object returnObj) =>
        {

            // OK carries the chosen digger's ID in returnObj, so the city opens that digger's card
            // instead of reshowing; the card's own close delegate reshows the city later.
            if (dialog == TORVORODialogButtonType.DialogOK)
            {
                onClickPlayerCard((int)returnObj);
                return;
            }
            else
            {
                //just open
                onShow();
            }
        });
    }

    public void onClickForge()
    {
        if (CitySC.get().isUnlockedOpeningUI == false)
        {
            return;
        }

        var panel = CitySC.get().openForge();
        panel.openTab(0);
        panel.setDelegateWithReturn((int dialogId, TORVORODialogButtonType dialog, object returnObj) =>
        {
            //if its player card. open it
            if (dialog == TORVORODialogButtonType.DialogOK)
            {
                onClickPlayerCard((int)returnObj);
                return;
            }
            else
            {
                //just open
                onShow();
            }
        });
    }

    public void onClickRewardsAds()
    {

        // Hiding the button first keeps it from being pressed again while the ad runs.
        btnGameAds.SetActive(false);
        bool wasTaken = false;
        CitySC.get().hideAllUI();
        // The flag captured by this closure lets the reward body run at most once, even if GameAds
        // calls the delegate more than once; counters are refreshed on every call.
        GameAds.get().delegateEndRewardAds = (bool success) =>
        {
            GC.get().refreshCounters();
            if (wasTaken == true)
            {
                return;
            }

            wasTaken = true;
            if (success == true)
            {
                AdvertiseUtils.incrementRewardsAds();

                //get new reward? diamonds
                long value = TORVORO.data().getInt("diamondsPerRewardAds", 0);
                GUtils.changeValueFor(GameIds.Ico_Diamonds, value);
                GC.get().refreshCounters();


                //show popup
                FactorySound.factory().playClaimRewards();
                var panelItem = GlobalRewardItems.create(value, GlobalSprites.factory().getDiamond());
                var panel = GlobalRewardAchieveGUI.create();
                panel.onShowWithItem(panelItem);
                panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
                {
                    onShow();
                });
            }
            else
            {
                // Hiding and then showing runs the full show path again, so HUD visibility and the
                // city panel come back after an unsuccessful ad.
                onHide();
                onShow();
            }


        };
        //open:
        GameAds.get().openRewardAds();
    }

    public void onClickOurGames()
    {
        Application.OpenURL("https://games.example/our-games");
    }


    public override TORVOROGuiPanelInterface onShow()
    {
        // timeScale is set back to 1 so that a pause set by show3RandomRewards or by any other
        // panel does not carry over into the city.
        TORVORO.clearUI();

        Time.timeScale = 1;

        //hide uis from controler:
        CitySC.get().updateHudsVisibility(true);

        return base.onShow();
    }

    public override void onHide()
    {
        CitySC.get().updateHudsVisibility(false);
        base.onHide();
    }
}

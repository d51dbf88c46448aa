/*
 * Runs the city scene. Awake stores the static instance and calls onAwake, which starts the
 * loading screen and creates and shows every city panel once. start then hides them all and uses
 * GC's needToOpenInCity to choose what appears first, then stops the loading screen. Building taps
 * arrive through openFromCity, which maps each building to an open* method, passes through the ad
 * gate and reshows the city UI when the opened panel returns. isUnlockedOpeningUI is set to false
 * for 200 ms after each opening.
 */
using UnityEngine;

public class CitySC : TORVOROGameSceneController
{
    public CityMovableCameraScript movableCameraScript;
    private CityGUI cityUI;

    /// <summary>
    /// Scene objects switched on and off together by updateHudsVisibility. A null array is ignored.
    /// </summary>
    public GameObject[] huds;

    [HideInInspector]
    public bool isUnlockedOpeningUI = true;

    public void updateHudsVisibility(bool isVisible)
    {
        if (huds == null)
        {
            return;
        }

        for (int i = 0; i < huds.Length; ++i)
        {
            huds[i].SetActive(isVisible);
        }
    }

    public bool canMoveCamera()
    {
        // Four gates checked in order: the city panel exists and is active, no ad is visible or
        // open, the tutorial allows camera moves, and finally the city UI reports itself active.
        if (cityUI == null || !cityUI.isActiveAndEnabled)
        {
            return false;
        }

        if (GameAds.get().isAdsVisibleOrOpen())
        {
            return false;
        }

        if (!TutorialController.get().allowMoveCamera)
        {
            return false;
        }

        return cityUI.isUIActive();
    }

    public void moveCamTo(float newPosX, AdsDelegateEndAds finishDelegate)
    {
        movableCameraScript.scrollCameraTo(newPosX, finishDelegate);
    }

    public void onClickedOpenActiveDigger()
    {
        GC.get().showGameAds(() =>
        {
            cityUI.onClickOpenActiveDigger();
        });
    }

    public void openFromCity(BuildingInMapType openID)
    {
        // Taps are ignored unless the city UI is active.
        if (!cityUI.isUIActive())
        {
            return;
        }
        TORVOROGuiPanelInterface toOpenView = null;
        switch (openID)
        {
            case BuildingInMapType.BuildingGemsStore:
                // Each open* call hides all UI and shows its panel right away. Only the city-hide
                // and the return delegate wait for the ad callback.
                toOpenView = openDiamonds();
                break;
            case BuildingInMapType.BuildingActionsUpgrades:
                toOpenView = openItems();
                break;
            case BuildingInMapType.BuildingBlacksmith:
                toOpenView = openForge();
                break;
            case BuildingInMapType.BuildingMarketplace:
                toOpenView = openDiggers();
                break;
            // BuildingMine leaves toOpenView null, so the method returns below without opening
            // anything or showing an ad.
            case BuildingInMapType.BuildingMine:
                break;
            case BuildingInMapType.BuildingTeleport:
                toOpenView = openChooseMap();
                break;
            case BuildingInMapType.BuildingWorkshop:
                toOpenView = openOurDiggers();
                break;
            case BuildingInMapType.BuildingUnavalable:
                // An unavailable building shows only a message. It still applies the 200 ms lock
                // and returns before the ad gate.
                DialogUtils.showDialogYes(null, TORVOROLoc.Get("cityui_text_working_in_progress"));
                isUnlockedOpeningUI = false;
                TORVOROThread.onPostStart(this, 200, () => { isUnlockedOpeningUI = true; });
                return;
        }

        if (toOpenView == null)
        {
            return;
        }
        GC.get().showGameAds(() =>
        {
            isUnlockedOpeningUI = false;
            FactorySound.factory().playClickButton();
            TORVOROThread.onPostStart(this, 200, () => { isUnlockedOpeningUI = true; });
            
            cityUI.onHide();
            // When the opened panel closes with any result, the city UI is shown again.
            toOpenView.setDelegateWithReturn((int dialogId, TORVORODialogButtonType dialog, System.Object returnObj) =>
            {
                cityUI.onShow();
            });
        });
    }

    protected override void onAwake()
    {
        GC.get().startLoadingScreen();
        enableAllUIForCreate();
    }

    protected override void enableAllUIForCreate()
    {
        // The city panel is created but not shown here. The other panels are created and shown,
        // and start hides them all afterwards.
        cityUI = CityGUI.create();
        ChoosePlayerAndMapGUI.create().onShow();
        PlayerListGUI.create().onShow();
        OurDiggerListUI.create().onShow();
        MoneyGUI.create().onShow();
        GemsGUI.create().onShow();
        PlayerCardGUI.create().onShow();
        RewardGUI.create().onShow();
        UpgradeItemsGUI.create().onShow();
        ForgeBuildingUI.create().onShow();
    }

    public override void hideAllUI()
    {
        if (cityUI != null)
        {
            cityUI.onHide();
        }
        TORVOROGuiPanelInterface.hideAllIfExist();
    }

    protected override void start()
    {
        hideAllUI();
        Time.timeScale = 1f;

        // The non-default cases fall through to the end of the method, which stops loading and
        // resets the flag immediately. The default case does the same work inside a 50 ms delayed
        // callback and returns early.
        switch (GC.get().needToOpenInCity)
        {
            case ToOpenInCityIds.ACTIVE_PLAYER_CARD:
                {
                    cityUI.onClickOpenActiveDigger();
                    break;
                }

            case ToOpenInCityIds.FINISHED_WORLD_NEW_MAP:
                {
                    cityUI.onClickNextNewGame();
                    break;
                }
            case ToOpenInCityIds.AUTO_LOAD_MAP:
                {
                    cityUI.onClickContinue();
                    break;
                }
            // The city stays hidden while the ad runs. Afterwards, a city tutorial takes over if
            // one is shown. Otherwise the rate dialog may appear, and when it does not, the city
            // UI is shown and gifts are checked.
            case ToOpenInCityIds.OPEN_ADS:
                {
                    cityUI.onHide();
                    TORVOROOurAds.ads().showAds(() =>
                    {
                        TORVOROBaseAbstract.i("Starting City UI from Ads");
                        cityUI.onHide();
                        if (TutorialController.get().showTutorialFor(TutorialTypes.CityTutorial))
                        {
                            return;
                        }

                        if (!checkIfWeCanShowRateDialog())
                        {
                            cityUI.onShow();
                            GC.get().checkGifts();
                        }
                    });
                    break;
                }

            default:
                {
                    TORVOROThread.onPostStart(this, 50, () =>
                    {
                        TORVOROBaseAbstract.i("Starting City UI");
                        GC.get().stopLoadingScreen();
                        GC.get().needToOpenInCity = ToOpenInCityIds.DEFAULT;
                        cityUI.onHide();
                        if (!checkIfWeCanShowRateDialog())
                        {
                            cityUI.onShow();
                        }
                    });

                }
                return;
        }
        GC.get().stopLoadingScreen();
        GC.get().needToOpenInCity = ToOpenInCityIds.DEFAULT;
    }

    protected override void pause()
    {
        // The time scale is reset to 1 here as well as in start.
        Time.timeScale = 1f;
        GC.get().saveConfig();
    }

    /// <summary>
    /// Returns true when the rate dialog was shown. In that case the city UI is hidden until the
    /// dialog finishes. The show date is recorded and the config saved, so the next
    /// canShowRateDialog call sees the new date.
    /// </summary>
    private bool checkIfWeCanShowRateDialog()
    {
        if (TORVORO.conf().canShowRateDialog())
        {
            cityUI.onHide();
            GC.get().showRateAppDialog(() => { cityUI.onShow(); });

            TORVORO.conf().updateLastShowRateDialogDate();
            GC.get().saveConfig();

            return true;
        }
        return false;
    }

    public ChoosePlayerAndMapGUI openChooseMap()
    {
        hideAllUI();
        ChoosePlayerAndMapGUI newView = ChoosePlayerAndMapGUI.create();
        newView.onShow();
        // Only this open method clears removeDelegatesOnHide. It also marks the current map as
        // active before returning the panel.
        newView.removeDelegatesOnHide = false;
        newView.showCurrentMapAsActive();
        return newView;
    }

    public TORVOROGuiPanelInterface openSettings()
    {
        hideAllUI();
        return SettingsGUI.create().onShow().openTab(0);
    }

    public TORVOROGuiPanelInterface openDiamonds()
    {
        hideAllUI();
        return GemsGUI.create().onShow().openTab(0);
    }

    public TORVOROGuiPanelInterface openMoney()
    {
        hideAllUI();
        return MoneyGUI.create().onShow();
    }

    public TORVOROGuiPanelInterface openPills()
    {
        hideAllUI();
        return GemsGUI.create().onShow().openTab(1);
    }

    public PlayerCardGUI openPlayerCard()
    {
        hideAllUI();
        return (PlayerCardGUI)PlayerCardGUI.create().onShow().openTab(1);
    }

    /// <summary>
    /// Returns the panel without hiding other UI or showing it.
    /// </summary>
    public PlayerCardGUI getPlayerCard()
    {
        return PlayerCardGUI.create();
    }

    public RewardGUI openRewards()
    {
        hideAllUI();
        return (RewardGUI)RewardGUI.create().onShow();
    }

    public UpgradeItemsGUI openItems()
    {
        hideAllUI();
        return (UpgradeItemsGUI)UpgradeItemsGUI.create().onShow();
    }

    public PlayerListGUI openDiggers()
    {
        hideAllUI();
        return (PlayerListGUI)PlayerListGUI.create().onShow();
    }

    public CityGUI openCity()
    {
        hideAllUI();
        // Reuses the stored city panel instead of creating a new one.
        return (CityGUI)cityUI.onShow();
    }

    public OurDiggerListUI openOurDiggers()
    {
        hideAllUI();
        return (OurDiggerListUI)OurDiggerListUI.create().onShow();
    }

    public ForgeBuildingUI openForge()
    {
        hideAllUI();
        return (ForgeBuildingUI)ForgeBuildingUI.create().onShow();
    }

    /// <summary>
    /// Set in Awake and null until then, so get returns null before the scene has awoken.
    /// </summary>
    protected static CitySC instance = null;

    public static CitySC get()
    {
        return instance;
    }

    void Awake()
    {
        CtrlID = System.Guid.NewGuid().ToString();
        instance = this;
        TORVOROBaseAbstract.d("====== Creating " + this.GetType().Name + " instance =====");
        this.onAwake();
    }
}

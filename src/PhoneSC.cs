/*
 * Runs the gameplay scene's UI. onAwake starts the loading screen, creates and shows the game
 * panels once and attaches the ice game world, and start then hides them and shows only the game
 * UI. Every open* method except openMap hides all windows and then shows a single panel. Update
 * stops time whenever the game UI is not open, and resume restarts the world and shows the game UI
 * again. UIController reaches this class through the static get.
 */
using UnityEngine;

public class PhoneSC : UIBaseController
{
    protected override void onAwake()
    {
        GC.get().startLoadingScreen();
        enableAllUIForCreate();
        GC.get().attachWorld(SceneType.GAME_ICE);
    }

    public GameGUI getGameUI()
    {
        return this.gameUI;
    }

    public override TORVOROGuiPanelInterface openFinish()
    {
        hideAllUI();
        return FinishWorldGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openMap()
    {
        // This scene has no map panel and always returns null.
        return null;
    }

    public override TORVOROGuiPanelInterface openRespawn()
    {
        this.hideAllUI();
        return RespawnGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openShop()
    {
        this.hideAllUI();
        return GameShopUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openBackpack()
    {
        this.hideAllUI();
        return GameBackpackUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openUserPanel()
    {
        this.hideAllUI();
        return GameUserUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openPause()
    {
        this.hideAllUI();
        return PauseGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openSettings()
    {
        this.hideAllUI();
        return SettingsGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openCoins()
    {
        this.hideAllUI();
        return MoneyGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openDiamonds()
    {
        this.hideAllUI();
        return GemsGUI.create().onShow().openTab(0);
    }

    public TORVOROGuiPanelInterface openPills()
    {
        this.hideAllUI();
        return GemsGUI.create().onShow().openTab(1);
    }

    public TORVOROGuiPanelInterface openNavigation()
    {
        this.hideAllUI();
        return NavigationGUI.create().onShow();
    }

    public BuildBaseGUI openBuildBase()
    {
        hideAllUI();
        return (BuildBaseGUI)BuildBaseGUI.create().onShow();
    }

    public override void updateBaseBuildButton(bool buildBase, bool enterBase)
    {
        if (this.gameUI == null || this.gameUI.shopButtonsScript == null)
        {
            return;
        }
        // Build base takes precedence over enter base. When both flags are false the shop buttons
        // are hidden.
        if (buildBase)
        {
            this.gameUI.shopButtonsScript.showBuildBase();
        }
        else if (enterBase)
        {
            this.gameUI.shopButtonsScript.showEnterBase();
        }
        else
        {
            this.gameUI.shopButtonsScript.hide();
        }
    }

    public override void updateTeleportButton(bool teleportBase)
    {
        if (this.gameUI == null || this.gameUI.shopButtonsScript == null)
        {
            return;
        }
        this.gameUI.shopButtonsScript.showTeleport(teleportBase);
    }

    protected override void enableAllUIForCreate()
    {
        gameUI = GameGUI.create();
        PauseGUI.create().onShow();
        GameShopUI.create().onShow();
        GameBackpackUI.create().onShow();
        // Opens tab 1 and then tab 0 during creation, so the panel finishes on tab 0.
        GameUserUI.create().onShow().openTab(1).openTab(0);
        RespawnGUI.create().onShow();
        gameUI.onShow();
    }

    public override void hideAllUI()
    {
        // Input is reset every time windows are hidden, and again in pause, before saving.
        DiggerInputManager.input().reset();

        hideAllWindows();
        get().getInGameAnimatioController().reset();
    }

    protected override void start()
    {
        hideAllUI();
        gameUI.onShow();
    }

    protected override void pause()
    {
        DiggerInputManager.input().reset();
        GC.get().saveGame();
    }

    protected override void restart()
    {
    }

    protected override void resume()
    {
        InGameController.get().pauseResumeGameWorld(false);

        this.gameUI.onShow();
    }

    protected override void end()
    {
    }

    protected static PhoneSC instance = null;

    public static PhoneSC get()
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

    void Update()
    {
        // Runs every frame. When time is running and the game UI is closed, the time scale drops
        // to 0, unless the player's dying animation is playing. A null InGameController skips that
        // exception and still freezes time.
        if (Time.timeScale > 0.1f && !UIController.getUI().isGameUIOpened())
        {
            if (InGameController.get() != null && InGameController.getPlayer().isDyingAnimation)
            {
                return;
            }
            Time.timeScale = 0;
        }
    }
}

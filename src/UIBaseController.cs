/*
 * Abstract base for gameplay UI controllers that hold the main GameGUI panel. Subclasses implement
 * the open* methods, which return the shown panel, and the button updates. The base answers
 * whether the game UI is active, hides the game UI together with every other panel, and exposes
 * the panel's animation controller.
 */
using UnityEngine;

public abstract class UIBaseController : TORVOROGameSceneController
{
    protected GameGUI gameUI;

    public abstract void updateBaseBuildButton(bool buildBase, bool enterBase);
    public abstract void updateTeleportButton(bool teleportBase);
    public abstract TORVOROGuiPanelInterface openBackpack();
    public abstract TORVOROGuiPanelInterface openUserPanel();
    public abstract TORVOROGuiPanelInterface openShop();
    public abstract TORVOROGuiPanelInterface openMap();
    public abstract TORVOROGuiPanelInterface openPause();
    public abstract TORVOROGuiPanelInterface openRespawn();
    public abstract TORVOROGuiPanelInterface openSettings();
    public abstract TORVOROGuiPanelInterface openDiamonds();
    public abstract TORVOROGuiPanelInterface openCoins();
    public abstract TORVOROGuiPanelInterface openFinish();



    /// <summary>
    /// Returns false when the game UI is missing or inactive, so callers can use it before the
    /// panel exists.
    /// </summary>
    public bool isGameUIOpened()
    {
        if (this.gameUI == null || !this.gameUI.isActiveAndEnabled)
        {
            return false;
        }
        return true;
    }

    protected void hideAllWindows()
    {
        // The game panel is hidden first, then every other existing panel.
        if (gameUI != null)
        {
            gameUI.onHide();
        }

        TORVOROGuiPanelInterface.hideAllIfExist();
    }

    public bool canWePlay()
    {
        // Unlike isGameUIOpened, this reads gameUI directly, so it requires the panel to have been
        // created.
        if (gameUI.isActiveAndEnabled)
        {
            return true;
        }

        return false;
    }

    public InGameAnimControllerScript getInGameAnimatioController()
    {
        return gameUI.inGameAnimations;
    }

}

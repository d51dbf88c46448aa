/*
 * Runs the map scene. onAwake starts the loading screen, creates the map and pause panels and
 * attaches the ice map world. start sets MAP_MAX_DISTANCE from the active digger's map-range
 * level, shows the map centred on the player and stops the loading screen. Closing the pause panel
 * resumes the game and shows the map again.
 */
using UnityEngine;

public class MapSC : TORVOROGameSceneController
{
    private MapUI mapUI;
    /// <summary>
    /// Keeps this default of 7 when there is no active digger.
    /// </summary>
    public float MAP_MAX_DISTANCE = 7f;

    protected override void onAwake()
    {
        GC.get().startLoadingScreen();
        enableAllUIForCreate();
        GC.get().attachWorld(SceneType.GAME_MAP_ICE);
    }

    protected static MapSC instance = null;

    public MapUI getMapUI()
    {
        return mapUI;
    }

    protected override void enableAllUIForCreate()
    {
        mapUI = MapUI.create();
        PauseGUI.create().onShow();
        mapUI.onShow();
    }

    public override void hideAllUI()
    {
        TORVOROGuiPanelInterface.hideAllIfExist();
    }

    protected override void start()
    {
        int diggerId = PlayerController.world().diggerSettingsId;
        PlayerDiggerSettings settings = GC.game().getActiveDigger();
        if (settings != null)
        {
            int mapRangeLevel = settings.getLevelFor(GameIds.Ico_Map_Range);
            // The digger id comes from the world data and the level from the active digger's
            // settings. The level indexes that digger's level_map_range table.
            MAP_MAX_DISTANCE = GameData.getInt(GC.diggerData(diggerId).level_map_range, mapRangeLevel);
        }

        hideAllUI();
        mapUI.onShow();
        mapUI.onClickedShowPlayer();
        GC.get().stopLoadingScreen();
    }

    protected override void pause()
    {
        // The game is saved whenever the scene pauses.
        GC.get().saveGame();
    }

    public void onClickedPause()
    {
        hideAllUI();

        PauseGUI newView = PauseGUI.create();
        newView.onShow();
        newView.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
        {
            resumeGame();
            mapUI.onShow();
        });
    }

    public static MapSC get()
    {
        return instance;
    }

    void Awake()
    {
        CtrlID = System.Guid.NewGuid().ToString();
        instance = this;
        TORVOROBaseAbstract.d("====== Creating " + this.GetType().Name + " instance =====");
        onAwake();
    }
}

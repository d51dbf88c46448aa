/*
 * Starts the gameplay scene. Awake registers the static instance. Start waits 100 ms, then
 * startNewGame starts the game UI and restarts the players for the current world. After a further
 * 50 ms it stops the loading screen and calls gameStarted. That may show the daily rewards first,
 * before initAndStartGame wires delegates, starts the players, resumes the UI and shows the game
 * tutorial. The reposition methods move the player and the world to a given field or position.
 */
using System;
using UnityEngine;

public class GameSC : TORVOROGameSceneController
{
    protected override void onAwake()
    {
        //nothing now
    }

    private void gameStarted()
    {
        if (DailyRewardGUI.checkIfWeCanOpen())
        {
            // The game UI is hidden while the daily rewards show. The last-reward date is updated
            // only after they finish, just before the game starts.
            TORVOROGuiPanelInterface.hideIfExist("GameUI");

            DailyRewardGUI.show3RandomRewards(true, () =>
            {
                TORVORO.conf().updateDailyRewardLastDate();
                initAndStartGame();
            });
        }
        else
        {
            initAndStartGame();
        }
    }

    private void initAndStartGame()
    {
        InGameController.get().initDelegatesAndRecountDiggerSettings();
        InGameController.get().startPlayers();

        UIController.getUI().resumeGame();

        TutorialController.get().showTutorialFor(TutorialTypes.GameTutorial);
    }

    protected static GameSC instance = null;

    public override void hideAllUI()
    {

    }

    public static GameSC get()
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

    // Use this for initialization
    void Start()
    {
        TORVOROThread.onPostStart(this, 100, () =>
        {
            startNewGame();
        });
    }

    private void startNewGame()
    {
        // Any exception during startup is logged through exc and not rethrown, so the delayed
        // gameStarted call is not scheduled in that case.
        try
        {
            UIController.getUI().startGame();
            InGameController.get().restartPlayers(PlayerController.world());
            TORVOROSyncThread.onPostStart(50, () =>
            {
                GC.get().stopLoadingScreen();
                gameStarted();
            });
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e);
        }
    }

    public void forceRepositionWorldForPlayerToField(long fieldX, long fieldY)
    {
        // The field is converted to world units, with x centred in its box and y negative as rows
        // increase. For example, a box size of (1, 1) and field (3, 2) give (3.5, -2).
        double playerNewPosX = fieldX * GC.worldBoxSize.x + GC.worldBoxSize.x * 0.5;
        double playerNewPosY = -fieldY * GC.worldBoxSize.y;

        forceRepositionWorldForPlayerToPos(playerNewPosX, playerNewPosY);
    }

    public void forceRepositionWorldForPlayerToPos(double posX, double posY)
    {
        double playerNewPosX = posX;
        double playerNewPosY = posY;

        Player player = InGameController.getPlayer();
        // The player is flagged to wait for a map update before it is moved.
        player.waitForMapUpdate(true);

        player.gameObject.transform.position = new Vector3((float)playerNewPosX, (float)playerNewPosY, player.gameObject.transform.position.z);
        InGameController.get().updatePlayerCam();
        InGameController.getGameWorld().movableObject = player.gameObject.transform;
        InGameController.getGameWorld().repositionWorld();

        // After the first repositionWorld call, the player is placed at the same position again
        // and the world is repositioned a second time.
        player.gameObject.transform.position = new Vector3((float)playerNewPosX, (float)playerNewPosY, player.gameObject.transform.position.z);
        InGameController.getGameWorld().repositionWorld();
        
    }
}

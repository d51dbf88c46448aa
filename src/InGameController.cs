/*
 * Scene controller for a running level. Awake stores the static instance, finds the Player1 child,
 * builds it with the saved world's digger settings, loads the foreground, and registers goal
 * delegates while clamping life and fuel to the digger's maxima. Other code reaches it through
 * get, getPlayer and getGameWorld to shake the camera, teleport the player or respawn it after
 * death. Teleports and respawns play a trigger animation and start the player from a callback
 * delayed by 700 ms.
 */
using UnityEngine;
using System;
using System.Linq;

public class InGameController : MonoBehaviour
{

	protected static InGameController instance = null;
	private Player player1;
	public GameWorld gameWorld;
    public Camera onePlayerCamera;

	private TORVOROCameraShakeScript shakeCam;
	private TORVOROCamera2DFollow followCam;

	private EZParallax activeForeground;
    // Use this for initialization
    void onAwake ()
    {
		// Both camera helpers must be components on onePlayerCamera, and a child named "Player1"
		// must exist.
		shakeCam = onePlayerCamera.gameObject.GetComponent<TORVOROCameraShakeScript> ();
		followCam = onePlayerCamera.gameObject.GetComponent<TORVOROCamera2DFollow> ();
        
		player1 = gameObject.transform.Find("Player1").GetComponent<Player>();

		// The player is created before the foreground, which is given the player's game object.
		initAsSinglePlayer();

        initForeground();

        // Runs after the player exists, so the recomputed digger settings apply to the new player.
        initDelegatesAndRecountDiggerSettings();
    }

	private void initForeground(){
		activeForeground = ForegroundController.loadForegroundFor (transform, player1.gameObject, onePlayerCamera.gameObject);
	}

	private void initAsSinglePlayer() {
		player1 = createAndAttachPlayerTo (player1, 0, PlayerController.world().diggerSettingsId);
	}

	public void initDelegatesAndRecountDiggerSettings(){
		PlayerController.get().initAndAddGoalDelegates();
		PlayerController.get ().updateDiggerSettings ();

		// Saved life and fuel above the new maxima are clamped, e.g. max life 80 with saved 100
		// becomes 80; lower values are kept.
		float maxLifeDigger = PlayerController.get().getMaxLife();
		if (maxLifeDigger <  PlayerController.world().activeLife) {
			PlayerController.world().activeLife = maxLifeDigger;
		}
		float maxFuel = PlayerController.get().getMaxFuel();
		if (maxFuel <  PlayerController.world().activeFuel) {
			PlayerController.world().activeFuel = maxFuel;
		}
	}

		
	public void setStateForForeground(bool isEnabled){
		// No-op without a foreground; the inner early returns skip SetActive when it is already in
		// the requested state.
		if (activeForeground == null) {
			return ;
		}
		if (isEnabled) {
			if(activeForeground.isActiveAndEnabled){
				return ;
			}
			activeForeground.gameObject.SetActive (true);
		} else {
			if(!activeForeground.isActiveAndEnabled){
				return ;
			}
			activeForeground.gameObject.SetActive (false);
		}
	} 
    
	/*********************************************************
	 * 	CAMERA SHAKE 
	 *********************************************************/

	public void shakeCameraFor(float time, Vector3 explosionPosition) {
		float dist = Mathf.Abs (Vector2.Distance (player1.transform.position, explosionPosition));
		// Only explosions within 5 units of the player shake the camera.
		if (dist > 5f) {
			return ;
		}

		shakeCameraFor (time);
	}


	public void shakeCameraFor(float time) {
        // Skips shaking while time runs below a tenth of normal speed, e.g. a paused game at scale
        // 0.
        if (Time.timeScale < 0.1f) {
            return;
        }
		shakeCam.startShaking (time);
	}
    
    //we need this for teleporting gates
    public void updatePlayerCam() {
		followCam.showPlayerPosRightNow();
	}
    
    public void teleportPlayerTo(float X, float Y)
    {
        // X and Y are cast to long field coordinates, dropping fractions, whereas
        // teleportPlayerToCoordinates passes float positions.
        GameSC.get().forceRepositionWorldForPlayerToField((long)X, (long)Y);
        
		FactorySound.factory ().playEnterTeleport ();
		player1.playAnimationWithTrigger (PlayerTriggerTypes.Teleport);
		// The particle start is delayed 700 ms so the teleport animation plays first.
		TORVOROSyncThread.onPostStart (700, () => {
			player1.startPlayerWithParticle(PlayerParticleTypes.Teleport);
		});
    }

    public void teleportPlayerToCoordinates(float X, float Y)
    {
        GameSC.get().forceRepositionWorldForPlayerToPos(X, Y);
		FactorySound.factory ().playEnterTeleport ();
		player1.playAnimationWithTrigger (PlayerTriggerTypes.Teleport);
		TORVOROSyncThread.onPostStart (700, () => {
			player1.startPlayerWithParticle(PlayerParticleTypes.Teleport);
		});
    }


    //called for each player

    public static Player createAndAttachPlayerTo(Player playerToCreate, int playerID, int diggerSettId)
    {
		// Static so MapWorld can build its own player through the same steps.
		return createAndInitPlayer (playerToCreate, playerID, diggerSettId);
    }

	public void restartPlayers(SaveWorld world)
	{
		player1.restartPlayer (world, Vector2.zero);
	}

	public void startPlayers()
	{
		player1.startPlayerWithParticle (PlayerParticleTypes.Teleport);
	}

	public void restartPlayerAfterDeath(SaveWorld world, bool loadFromBase){
        TORVOROBaseAbstract.d ("restartPlayerAfterDeath - from base: " + loadFromBase);

		// The player is rebuilt with the current digger settings, restarted, then the world is
		// moved to the saved digger position.
		player1 = createAndInitPlayer (player1, 0, PlayerController.world().diggerSettingsId);
		player1.restartPlayer(world, Vector2.zero);
		GameSC.get().forceRepositionWorldForPlayerToPos(world.diggerPosX, world.diggerPosY);

		player1.playAnimationWithTrigger (PlayerTriggerTypes.Teleport);
		TORVOROSyncThread.onPostStart (700, () => {
			startPlayers();
		});
	}

	private static Player createAndInitPlayer(Player playerToInit, int playerID, int diggerSettId)
	{
		TORVOROBaseAbstract.d ("Create a new player model for: " + playerID);
		// Player id 0 gives the object name "Player_0".
		playerToInit.name = "Player_" + playerID;
		playerToInit.createPlayerAs (playerID, diggerSettId);
		playerToInit.initializePlayer ();
		return playerToInit;
	}

    /*********************************************************
	 * 	STATIC METHODS 
	 *********************************************************/

	
	public static InGameController get() {
        //GameController can be null when we change to another world
        //the game object is destroyed before the GC is destryed
		return instance;
	}

    public static Player getPlayer()
    {
        // Returns null when no instance is set; getGameWorld has no such check.
        if (get() == null)
        {
            return null;
        }
        return get().player1;
    }

	public static GameWorld getGameWorld(){
		return get().gameWorld;
	}

	// Use this for initialization
	void Awake () {
        // The instance is assigned before onAwake, so code reached during initialisation can
        // already use get().
        instance = this;
		TORVOROBaseAbstract.d ("====== Creating " + this.GetType().Name + " instance =====");
        onAwake();
	}
    
	public void pauseResumeGameWorld(bool isPause)
	{
		gameWorld.pauseResumeGameWorld (isPause);
	}
    
}

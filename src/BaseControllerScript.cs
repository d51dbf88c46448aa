/*
 * Places the current world's bases in the scene. Awake turns each saved base's cell coordinates
 * into scene positions, sets up the start base in slot 0 and hides the shared baseToBuild object.
 * Each updateBaseData call moves that one object onto the nearest other base in reach and shows it
 * built or ruined. buildBase charges the world's build cost and marks the saved base built, while
 * the nearest-base lookups consider built bases only.
 */
using UnityEngine;

/// <summary>
/// The base controller script.
/// </summary>
public class BaseControllerScript : MonoBehaviour 
{

	public BaseScript startBase; 
	public BaseScript baseToBuild;
	
	private Vector3[] basesPositions;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() 
	{
		// Without a loaded world, basesPositions stays null and updateBaseData returns at once.
		if (PlayerController.world() == null) return;
		basesPositions = new Vector3[SaveWorld.NUMBER_OF_BASES];
		for(int i = 0; i < SaveWorld.NUMBER_OF_BASES; ++i) 
		{
			BuildData baseBuild = PlayerController.world().baseBuildings[i];
			// Cells are scaled by the map box size when MapSC is present, else by the world box
			// size, with y negated. A box size of (2, 2) maps cell (3, 4) to (6, -8, 0).
			if (MapSC.get() != null) {
				basesPositions[i] = new Vector3(
					baseBuild.baseTeleportX * GC.mapBoxSize.x,
					baseBuild.baseTeleportY * (-GC.mapBoxSize.y),
					0
				);
			} else {
				basesPositions[i] = new Vector3(
					baseBuild.baseTeleportX * GC.worldBoxSize.x,
					baseBuild.baseTeleportY * (-GC.worldBoxSize.y),
					0
				);
			}
		}
		
		setStartBasePos();
		baseToBuild.gameObject.SetActive(false);
	}
	/// <summary>
	/// Sets the position of the start base.
	/// </summary>
	private void setStartBasePos() 
	{
		startBase.transform.position = basesPositions[0];
		startBase.buildBaseIn(0, true);
	}

	private int prevShownBase = -1;

	/// <summary>
	/// Updates the base data.
	/// </summary>
	/// <param name="playerPosition">Player position.</param>
	public void updateBaseData(Vector3 playerPosition, float playerY, bool updateAsAMap = false)
	{	
		if (basesPositions == null) { return;}
		if (playerY < -15) {
			if (startBase.gameObject.activeSelf) {
				startBase.gameObject.SetActive(false);
			}
		} else {
			if (!startBase.gameObject.activeSelf) {
				startBase.gameObject.SetActive(true);
			}
		}

		int foundBaseNr = -1; 
		float distanceBetweenBaseAndPlayer = 99999;
		//< base.length to skip first base
        for (int i = 1; i < basesPositions.Length; ++i) {
			Vector3 baseV = basesPositions[i];
            float dist = Mathf.Abs(Vector2.Distance(playerPosition, baseV));

            //odległość jest jednocześnie padingiem
            if (dist < 18 && dist < distanceBetweenBaseAndPlayer) { 
                foundBaseNr = i;
				distanceBetweenBaseAndPlayer = dist;
            }
        }

		// Returning while the same base is already shown keeps buildBaseIn from running every
		// frame, which would stop its build particles again and again.
		if (baseToBuild.gameObject.activeSelf && prevShownBase == foundBaseNr) {
			prevShownBase = foundBaseNr;
			return; //gameobject is still the same
		}
		
		if (foundBaseNr != -1) {
			if (!baseToBuild.gameObject.activeSelf) { baseToBuild.gameObject.SetActive(true);}
			baseToBuild.gameObject.transform.position = basesPositions[foundBaseNr];
			baseToBuild.buildBaseIn(foundBaseNr, PlayerController.world().baseBuildings[foundBaseNr].isBuild);
			prevShownBase = foundBaseNr;
		} else {
			if (baseToBuild.gameObject.activeSelf) { baseToBuild.gameObject.SetActive(false);}
		}
	}
  
	/// <summary>
	/// Gos the inside base.
	/// </summary>
	public void goInsideBase() 
	{
		// The game stays paused while the shop is open and resumes when its dialog closes with any
		// button.
		UIController.getUI().pauseGame();
        UIController.getUI().openShop().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog){
            UIController.getUI().resumeGame();
        });
		TutorialController.get().showTutorialFor(TutorialTypes.BaseTutorial);
	}

	/// <summary>
	/// Builds the base.
	/// </summary>
	public void goBuildBase() 
	{
  		int baseID = baseToBuild.getBaseId();
		// Slot 0 is built at once, with no dialog and no goal update. Other slots build only on
		// the positive button, while the game resumes on any button.
		if (baseID == 0) {
			buildBase(baseID);
			return;
		}

        UIController.getUI().pauseGame();
        UIController.getUI().openBuildBase().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog){
            if (dialog == TORVORODialogButtonType.POSITIVE) {
				buildBase(baseID);
				PlayerController.get().callUpdateBuildBasesGoal();
			}
            UIController.getUI().resumeGame();
        });
	}
	
	/// <summary>
	/// Builds the base.
	/// </summary>
	/// <param name="baseID">Base I.</param>
	private void buildBase(int baseID) 
	{
 		WorldData world = GameData.getWorldPartFor(PlayerController.world().worldPart);
		// Each cost entry of the current world part is charged by passing its needValue negated to
		// changeValueFor.
		for (int i = 0; i < world.baseBuildCost.Length; ++i) {
			TypeValueData value = world.baseBuildCost[i];
			GUtils.changeValueFor(value.type, -value.needValue);
		}
		BuildData data = PlayerController.world().baseBuildings[baseID];
        data.isBuild = true;
        baseToBuild.buildBaseIn(baseID,true);
        baseToBuild.firstTimeBuild(delegate() {});
    }

	/// <summary>
	/// Gets the nearest base.
	/// </summary>
	/// <returns>The nearest base.</returns>
	/// <param name="playerInFields">Player in coords.</param>
	public Vector3 getNearestBase(Vector3 playerInFields) 
	{
		float currentDistance = 999999;
		// Only built bases count; if none is built, slot 0's position is returned.
		int currentFoundBase = 0;
		for (int i = 0; i < SaveWorld.NUMBER_OF_BASES; ++i) { 
      		BuildData baseBuild = PlayerController.world().baseBuildings[i];
			if (!baseBuild.isBuild) { continue;} 
			float distTo = Mathf.Abs( Vector2.Distance( playerInFields, basesPositions[i] ) );
			if (currentDistance > distTo) { 
				currentDistance = distTo;
				currentFoundBase = i;
			}
		}
		
		return new Vector3(
			basesPositions[currentFoundBase].x, basesPositions[currentFoundBase].y, basesPositions[currentFoundBase].z	
		);
	}

	/// <summary>
	/// Works without an instance by reading each base's getWorldPosition instead of the cached
	/// positions. The result is shifted 0.5 on x, so with no built base it is (0.5, 0, 0).
	/// </summary>
	public static Vector3 getNearestBaseOrTeleport(Vector3 playerInFields) 
	{
		float currentDistance = 999999;
		int baseCounts = PlayerController.world().baseBuildings.Length;
		Vector3 basePos = Vector3.zero;
		for (int i = 0; i < baseCounts; ++i) { 
			BuildData baseBuild = PlayerController.world().baseBuildings[i];
			if (!baseBuild.isBuild) { continue;} 
			float distTo = Mathf.Abs( Vector2.Distance( playerInFields, baseBuild.getWorldPosition() ) );
			if (currentDistance > distTo) { 
				currentDistance = distTo;
				basePos = baseBuild.getWorldPosition();
			}
		}
		
		return new Vector3(
			basePos.x + 0.5f, basePos.y, basePos.z	
		);
	}

}

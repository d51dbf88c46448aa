/*
 * Drives the on-screen compass arrow and distance label toward a target picked by the world's
 * compasType: a base (to build, built, or teleport), or the nearest gem, treasure or puzzle cell.
 * initPlayerNavigation must run first; it sets the GPS range from the active digger and collects
 * the world's treasure types. updateNavigation then runs per call, finds the target, rotates the
 * arrow, and switches the compass off on arrival or when nothing is found. lastDistance is shared
 * state: the search helpers write it, and countCompas reads it to decide arrival.
 */
using System;
using UnityEngine;
public class PlayerNavigationScript : MonoBehaviour
{

	public UILabel tvDistance;
	public GameObject childWithArrow;

	private Vector2 searchingPosition;
	private Vector2 searchingFieldXY;
	private float lastDistance = 0f;
	/// <summary>
	/// Marks "not found" for both positions and distances. countCompas recognises a miss by
	/// comparing the truncated x against it.
	/// </summary>
	private static float UNKNOWN = 9999999f;

	/// <summary>
	/// Maximum ring radius, in field cells, for item searches. Bases use maxRangeOfBase in world
	/// units.
	/// </summary>
	private int maxRangeOfGPS = 10;
	private float maxRangeOfBase = 20f;

	private MineralType[] GEMS = new MineralType[]{ MineralType.Mineral_Special_Treasure_1, MineralType.Mineral_Special_Treasure_2,
		MineralType.Mineral_Special_Treasure_3};

	private MineralType[] TREASURE = new MineralType[0];

	/// <summary>
	/// Always empty, so puzzle searches always end as "can't find".
	/// </summary>
	private MineralType[] PUZZLE = new MineralType[0];

	public void initPlayerNavigation()
	{

		childWithArrow.SetActive (false);


		WorldData wData = GameData.getWorldPartFor(PlayerController.world().worldPart);

		int diggerId = PlayerController.world().diggerSettingsId;
		// Without an active digger both ranges keep their defaults of 10 cells and 20 units.
		PlayerDiggerSettings pData = GC.game().getActiveDigger();

		if (pData != null) {
			int levelOfGPS = GC.game().getActiveDigger().getLevelFor(GameIds.Ico_GPS_Range);
			maxRangeOfGPS = GC.diggerData(diggerId).level_gps_range[levelOfGPS];
			// Bases can be found three times farther out: a GPS range of 10 gives a base range of
			// 30.
			maxRangeOfBase = maxRangeOfGPS * 3;
		}

		//find treasure
		TREASURE = new MineralType[wData.getAvailableTreasuresCount()];

		int counter = 0;
		// Map entries typed 31 to 45 are the treasures. The array is sized by
		// getAvailableTreasuresCount, which must count the same entries.
		for (int i = 0; i < wData.availableMinerals.Length; i++) {
			RandomizerData data = wData.availableMinerals[i];
			if (data.typeOfDataForMap >= 31 &&
			    data.typeOfDataForMap <= 45) {
				TREASURE [counter++] = (MineralType)(byte)data.typeOfDataForMap;
			}
		}
	}

	public void updateNavigation(Player playerToRec)
	{
		//if navigator is off stop

		if (PlayerController.world().compasType == CompasType.compasNone) {

			// Turning the compass off hides the arrow once and resets lastDistance to 0, so a
			// later compass starts fresh.
			if(childWithArrow.activeSelf){
				lastDistance = 0;
				childWithArrow.SetActive(false);
				tvDistance.gameObject.SetActive(false);
			}

			return;
		}

		//start navigation
		countCompas(playerToRec);

	}

	/// <summary>
	/// Each call first searches for a target, which also sets lastDistance. Within 2 units the
	/// compass is cleared as arrived. Otherwise an unknown target clears it as not found, and any
	/// other target keeps the arrow shown.
	/// </summary>
	private void countCompas(Player playerToRec)
	{

		int distanceToFind = 2;

		CompasType compasType = PlayerController.world().compasType;

		if (compasType == CompasType.compasBuildBase) {
			searchingPosition = getNearestBase(playerToRec,tvDistance,false);
		} else if (compasType == CompasType.compasFindNearBase) {
			searchingPosition = getNearestBase(playerToRec,tvDistance,true);
		} else if (compasType == CompasType.compasTeleport) {
			searchingPosition = getNearestBase(playerToRec,tvDistance,true,true);
		}
		else if (compasType == CompasType.compasFindTreasure) {
			searchingPosition = getNearestItem(TREASURE,playerToRec,tvDistance);
			distanceToFind = 2; //searching item needs to be on item
		}
		else if (compasType == CompasType.compasFindGems) {
			searchingPosition = getNearestItem(GEMS,playerToRec,tvDistance);
			distanceToFind = 2; //searching item needs to be on item
		}
		else if (compasType == CompasType.compasFindPuzzle) {
			searchingPosition = getNearestItem(PUZZLE,playerToRec,tvDistance);
			distanceToFind = 2; //searching item needs to be on item
		}

		// Angle from player to target in degrees: a target straight above gives 90, one to the
		// left gives 180.
		float angle = Mathf.Atan2(searchingPosition.y - playerToRec.transform.position.y, 
		                          searchingPosition.x - playerToRec.transform.position.x) * 180 / Mathf.PI;

		childWithArrow.transform.eulerAngles = new Vector3(0, 0, angle);

		// Arrival is checked before the "not found" case; that order is safe because a failed
		// search leaves lastDistance at UNKNOWN, which is never below 2.
		if (Mathf.Abs (lastDistance) < distanceToFind) {
			PlayerController.world ().compasType = CompasType.compasNone;
			tvDistance.text = "";
			// The arrival notice is posted through the sync thread with a delay argument of 100,
			// after the compass state has changed.
			TORVOROSyncThread.onPostStart(100,()=>{
				ConsoleUtils.onPlayNavigationArrived();
			});
		}
		else {

			// can't find ANY
			if((int)searchingPosition.x == (int)UNKNOWN)
			{
				PlayerController.world().compasType = CompasType.compasNone;
				tvDistance.text = "";
				TORVOROSyncThread.onPostStart(200,()=>{
					ConsoleUtils.onPlayNavigationCantFind();
				});
			}
			else
			{
				turnOnArrow();
			}
		}
	}

	//======= FIND POSITION ===============

	// finding the nearest base in range
	private Vector2 getNearestBase(Player playerObj,UILabel tvDistance,bool shouldBeBuilded,bool isTeleport = false)
	{
		// Scans every base that matches the teleport and built flags and keeps the closest one
		// within maxRangeOfBase. If none matches, the position and distance stay at UNKNOWN.
		lastDistance = UNKNOWN;
		Vector2 nearestPosition = new Vector2(UNKNOWN,UNKNOWN);
		BuildData[] bases = PlayerController.world().getBases();

		if (bases == null) {
			return nearestPosition;
		}

		for (int i = 0; i < bases.Length; i++) {
			BuildData bData = bases[i];
			if(bData == null || bData.isTeleport != isTeleport ||
				bData.isBuild != shouldBeBuilded) 
			{
				continue;
			}
			Vector2 pos = bData.getWorldPosition();
			float distance = Vector2.Distance(playerObj.transform.position,pos);
			if(distance > maxRangeOfBase)
			{
				continue;
			}
			if(distance < lastDistance)
			{
				lastDistance = distance;
				nearestPosition = pos;
			}
		}

		if(tvDistance != null)
		{
			// The label shows the distance truncated to an int, or 9999999 when no base was found.
			tvDistance.text = "" + (int)lastDistance;
		}
		return nearestPosition;
	}

	// find the nearest Target Object in near
	private Vector2 getNearestItem(MineralType[] minTypeToFind,Player playerObj,UILabel tvDistance)
	{
		// Searches square rings around the player's cell from radius 1 outward and stops at the
		// first ring that contains a wanted type. The hit's cell is then scaled by GC.worldBoxSize
		// into world units, and its distance is measured from the player.
		lastDistance = UNKNOWN;
		Vector2 nearestFielPosition = new Vector2(UNKNOWN,UNKNOWN);

		if (minTypeToFind == null || minTypeToFind.Length == 0) {
			return nearestFielPosition;
		}

		int px = playerObj.getPlayerFieldX();
		int py = playerObj.getPlayerFieldY();

		// Radius 0, the player's own cell, is never checked, and the last ring checked is
		// maxRangeOfGPS - 1.
		for(int i = 1; i < maxRangeOfGPS; i++)
		{
			int[] nearPosition = checkRange(px,py,i,minTypeToFind);

			if(nearPosition == null)
			{
				continue;
			}

			nearestFielPosition = new Vector2(GC.worldBoxSize.x * nearPosition[0],GC.worldBoxSize.y * nearPosition[1]);
			lastDistance = Vector2.Distance(playerObj.transform.position,nearestFielPosition);
			break;
		}

		if(tvDistance != null)
		{
			tvDistance.text = "" + (int)lastDistance;
		}
		return nearestFielPosition;
	}
		
	private void turnOnArrow()
	{
		if (childWithArrow.activeSelf) {
			return;
		}
		// Reset only when the arrow first appears. The next search overwrites it.
		lastDistance = 0f;

		childWithArrow.SetActive (true);

		tvDistance.gameObject.SetActive (true);
	}

	/// <summary>
	/// Walks the border of the square at this radius and returns the first matching cell. The top
	/// and bottom rows come first, then the side columns without their corners. For player (5,5)
	/// and range 1 that is x 4 to 6 on rows 4 and 6, then (4,5) and (6,5): 8 cells.
	/// </summary>
	private int[] checkRange(int pX,int pY,int range,MineralType[] minTypeToFind)
	{
		int startX = pX - range;
		int startY = pY - range;
		int size = range*2;
		int endX = size + startX;
		int endY = size + startY;

		for(int i = startX; i <= endX; i++)
		{
			MineralType checkingItem = GameWorldHelper.getWorld(i,startY);
			if(checkIfContains(checkingItem,minTypeToFind))
			{
				return new int[]{i,startY};
			}
			checkingItem = GameWorldHelper.getWorld(i,endY);
			if(checkIfContains(checkingItem,minTypeToFind))
			{
				return new int[]{i,endY};
			}
		}

		for(int i = startY+1; i < endY; i++)
		{
			MineralType checkingItem = GameWorldHelper.getWorld(startX,i);
			if(checkIfContains(checkingItem,minTypeToFind))
			{
				return new int[]{startX,i};
			}
			checkingItem = GameWorldHelper.getWorld(endX,i);
			if(checkIfContains(checkingItem,minTypeToFind))
			{
				return new int[]{endX,i};
			}
		}

		return null;
	}

	/// <summary>
	/// Linear membership test of one cell type against the wanted list.
	/// </summary>
	private bool checkIfContains(MineralType checkingItem, MineralType[] minTypeToFind)
	{
		for(int i = 0; i < minTypeToFind.Length; i++)
		{
			if(checkingItem == minTypeToFind[i])
			{
				return true;
			}
		}
		return false;
	}
}

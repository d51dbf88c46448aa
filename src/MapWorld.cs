/*
 * Map view of the world built on MapSmallWorldXY. onAwake reads the map range level, registers
 * this object as the global map, centres the movable object on the saved digger position and
 * creates a half-size player there. Start centres again and, after 50 ms, starts the map scene's
 * game. Refreshed fields re-read their data, and a world refresh passes the movable object's
 * position to the base.
 */
using UnityEngine;
using System;

public class MapWorld : MapSmallWorldXY {
    public const int MAP_OBSTACLES_LVL = 1;
    public const int MAP_MINERALS_LVL = 2;
    public const int MAP_TREASURE_LVL = 3;
    public const int MAP_BASE_LVL = 4;
    public const int MAP_TELEPORTS_LVL = 5;
    public const int MAP_SPECIAL_ITEMS_LVL = 6;
    private static MapWorld mapWorldObjGlobal;

    public int userMapLevel;

	public Player playerObj;
    public BaseControllerScript baseObj;

    private static RunOnThread ta = null;

	public override void onRefreshWorldItems()
	{
		baseObj.updateBaseData (movableObject.transform.position, movableObject.transform.position.y, true);
	}

	private void createMapObjts(){
		playerObj = InGameController.createAndAttachPlayerTo(playerObj, 0, PlayerController.world().diggerSettingsId);
		// The map player is drawn at half scale and placed on the movable object.
		playerObj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		playerObj.transform.position = movableObject.position;
	}

	public void showPlayerInCenter(){
		movableObject.gameObject.SetActive (true);
		// The saved digger position is scaled by 0.5, e.g. (10, -20) becomes (5, -10, 1).
		movableObject.position = new Vector3 (PlayerController.world().diggerPosX * 0.5f, PlayerController.world().diggerPosY * 0.5f, 1);
		repositionWorld ();
	}

	protected override void refreshReplacableField(IReplacebleXYObject ro) {
		if (ro == null) {
			return ;
		}
		MapField field = (MapField) ro;
		field.refreshField();
	}

	protected override void updateActionForReplacableField (IReplacebleXYObject ro)
	{
	}
    

	void Start()
	{
		showPlayerInCenter ();

        TORVOROThread.onPostStart (GC.get (), 50, () => {
            MapSC.get().startGame();
        });
	}

	public static MapWorld getMap()
    {
        return mapWorldObjGlobal;
    }

	public static int getUserMapLevel(){
		// Needs a MapWorld to have run onAwake first; getMap returns null until then.
		return mapWorldObjGlobal.userMapLevel;
	}

    public override void onAwake()
    {
        // Runs before the fields are created, since the base Awake calls onAwake before
        // createGameWorld.
        userMapLevel = GC.digger(-1).getLevelFor(GameIds.Ico_Map_Range);
        mapWorldObjGlobal = this;
		showPlayerInCenter ();
		createMapObjts ();
    } 
}

/*
 * Overlay for the map preview. onAwake sets 10 refreshes per second, loads the digger sprite, gets
 * the map, stores the world offset and the scaled player position, and saves the game.
 * customUpdate shows the distance from the map's movable object to the player, and the digging
 * depth.
 */
using UnityEngine;

public class MapUI : TORVOROCustomTimeRefreshGUIScript
{
	public UILabel lToPlayer;
	public UILabel lDeep;
	public UI2DSprite diggerSprite;

	private int worldOffset;
	private Vector3 playerPos;

	private MapWorld mapPreview;

	public static MapUI create()
	{
		return TORVOROGuiPanelInterface.create<MapUI>("Panels/Map/MapUI", "MapUI");
	}

	public override void onAwake(TORVOROData data)
	{
		updateNumberPerSecond = 10;
		diggerSprite.sprite2D = PlayerUILoader.loadPlayerSprite(PlayerController.world().diggerSettingsId);
		mapPreview = MapWorld.getMap();

		// The offset is the world part times 1000, e.g. part 2 gives 2000; it is subtracted from
		// the shown depth.
		worldOffset = PlayerController.world().worldPart * 1000;
		// The stored digger coordinates are halved, e.g. (10, -40) becomes (5, -20, 1).
		playerPos = new Vector3(PlayerController.world().diggerPosX * 0.5f, PlayerController.world().diggerPosY * 0.5f, 1);

		mapPreview = MapWorld.getMap();
		GC.get().saveGame();
	}

	public void onClickedShowPlayer()
	{
		// If the map was not found earlier, it is fetched again before giving up.
		if (mapPreview == null) {
			mapPreview = MapWorld.getMap();
			if (mapPreview == null) {
				return;
			}
		}
		mapPreview.showPlayerInCenter();
	}
	
	public void onClickedCloseMap()
	{
		GC.get().onLoadScene(RSceneIds.GAME, true);
	}

	public void onClickedPause()
	{
		MapSC.get().onClickedPause();
	}

	public override void customUpdate()
	{
		if (mapPreview == null || mapPreview.movableObject == null) {
			return;
		}
		lToPlayer.text = TORVOROLoc.Get("mapui_to_player") + ": " + (int)MathUtils.distanceBetweenTwoPoints(mapPreview.movableObject.position, playerPos);
		// Depth is y divided by the map box height, truncated toward zero. Zero or above shows
		// "unknown"; -7 in part 2 shows -2007.
		int digDeep = (int)(mapPreview.movableObject.transform.position.y / GC.mapBoxSize.y);
		if (digDeep >= 0) {
			lDeep.text = TORVOROLoc.Get("global_deep") + ": " + TORVOROLoc.Get("global_unknown");						
		} else {
			lDeep.text = TORVOROLoc.Get("global_deep") + ": " + (digDeep - worldOffset);						
		}
	}

	public Vector3 getPlayerStartPos()
	{
		return playerPos;
	}
}

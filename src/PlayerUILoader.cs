/*
 * Loads player portrait assets from Resources by player ID and maps negative IDs to 0.
 */
using UnityEngine;

public static class PlayerUILoader
{

	public static Texture2D loadPlayerTexture(int playerID) {
		if (playerID < 0) {
			playerID = 0;
		}
		return Resources.Load("Players/UI/digger_" + playerID, typeof(Texture2D)) as Texture2D;
	}

	public static Sprite loadPlayerSprite(int playerID) {
		if (playerID < 0) {
			playerID = 0;
		}
	
		Texture2D texture = PlayerUILoader.loadPlayerTexture(playerID);

		// The sprite spans the whole texture and has a centered pivot.
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));;
	}
}

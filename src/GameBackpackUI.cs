/*
 * Creates the in-game backpack panel from its prefab through the shared panel factory.
 */
using UnityEngine;

public class GameBackpackUI : RapidPanel
{
	public static GameBackpackUI create()
	{
		return TORVOROGuiPanelInterface.create<GameBackpackUI>("Panels/Game/BackpackUI", "BackpackUI");
	}
}

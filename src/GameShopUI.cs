using UnityEngine;

/// <summary>
/// Creates the in-game shop panel from its prefab through the shared panel factory.
/// </summary>
public class GameShopUI : RapidPanel
{

	public static GameShopUI create()
	{
		return TORVOROGuiPanelInterface.create<GameShopUI>("Panels/Game/ShopUI", "ShopUI");
	}
}

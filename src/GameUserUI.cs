using UnityEngine;

/// <summary>
/// Creates the in-game user panel from its prefab through the shared panel factory.
/// </summary>
public class GameUserUI : RapidPanel
{
	public static GameUserUI create()
	{
		return TORVOROGuiPanelInterface.create<GameUserUI>("Panels/Game/UserUI", "UserUI");
	}
}

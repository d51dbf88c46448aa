/*
 * Shows a list of world buttons. On awake each button receives its index and this panel, and each
 * show refreshes every button. Any button notification passes the button id to the caller's
 * delegate, then destroys the panel.
 */
using UnityEngine;

public class WorldGUI : RapidPanel
{
	public UIScrollView mainScroll;

	public BtnWorldScript[] worlds;

	public static WorldGUI create()
	{
		return create<WorldGUI>("Panels/City/WorldsUI", "WorldsUI");
	}

	public override void onAwake(TORVOROData data)
	{
        for (int i = 0 ; i < worlds.Length ; i++) {
			worlds[i].initAs(i, this);
		}
	}

	public override void onShowUpdate()
	{
		updateWorlds();
	}

	private void updateWorlds()
	{
        for (int i = 0 ; i < worlds.Length ; i++) {
			worlds[i].refresh();
		}
	}

	public override void onNotifyFromButton(int btnID, int actionID)
	{
		if (delegateReturnDialog != null)
		{
			// The button id goes in the last argument, and -1 is passed as the dialog id.
			delegateReturnDialog(-1, TORVORODialogButtonType.DialogOK, btnID);
		}		
        destroyOnHide = true;        
        onHide();
	}
}

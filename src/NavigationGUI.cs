/*
 * Dialog with six navigation buttons, built on awake and refreshed on each show. A button
 * notification first reports OK to the delegate and hides the panel. For action 10 it then plays
 * the navigation sounds and, after a 100 delay, sets the world compass type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationGUI : TORVOROGridGuiPanelInterface
{
	public override void onAwake(TORVOROData data)
	{
		createGridWith(6, true);
	}

	public static NavigationGUI create()
	{
		return TORVOROGuiPanelInterface.create<NavigationGUI>("Prefab/Dialogs/NavigationGUI", "NavigationGUI");
	}

	public override void onShowUpdate()
	{
		updateGrid();
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnNavigationScript btnNavigation = newButton.GetComponent<BtnNavigationScript>();
		btnNavigation.initAs(position, this);
	}

	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		BtnNavigationScript btnNavigation = updateButton.GetComponent<BtnNavigationScript>();
		btnNavigation.refresh();
	}

	public override void onNotifyFromButton(int btnID, int actionID)
	{
		if (delegateDialog != null)
		{
			delegateDialog(0, TORVORODialogButtonType.DialogOK);
		}

		this.onHide();
		switch (actionID)
		{
			case 10:
				FactorySound.factory().playTurnOnNavigation();
				ConsoleUtils.onPlayNavigationSearching();

				// The button id is shifted by one into the compass enum, so button 0 selects value
				// 1.
				TORVOROThread.onPostStart(GC.get(), 100, () =>
				{
					PlayerController.world().compasType = (CompasType)(btnID + 1);
				});
				break;
		}
	}
}

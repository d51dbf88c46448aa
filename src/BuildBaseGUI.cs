/*
 * Dialog that lists the items needed to build a base in the current world part and shows the build
 * button only when all are in stock. onShowUpdate sizes the grid to the cost array, refreshes each
 * need-item button, then checks them. Clicking build plays a sound, reports DialogOK to the
 * delegate and hides the dialog.
 */
using UnityEngine;

public class BuildBaseGUI : TORVOROGridGuiPanelInterface
{
	public GameObject lNotEnoughtItems;
	public GameObject btnBuildBase;

	public static BuildBaseGUI create()
	{
		return TORVOROGuiPanelInterface.create<BuildBaseGUI>("Prefab/Dialogs/DialogBuildBaseUI", "DialogBuildBaseUI");
	}
	
	public override void onShowUpdate()
	{
		WorldData worldData = GameData.getWorldPartFor(PlayerController.world().worldPart);
		// Without world data or a cost list, the dialog is left as it was.
		if (worldData == null || worldData.baseBuildCost == null) {
			return;
		}
		createGridWith(worldData.baseBuildCost.Length, false);
		updateGrid();
		// Both objects are hidden first, and checkIfEverythingIsDone then turns exactly one of
		// them back on.
		lNotEnoughtItems.SetActive(false);
		btnBuildBase.SetActive(false);
		checkIfEverythingIsDone(worldData.baseBuildCost);
	}

	private void checkIfEverythingIsDone(TypeValueData[] baseBuildCost)
	{
		bool isEveryThingDone = true;
		// The check stops at the first button that lacks items. With three costs where the second
		// is short, the not-enough label shows and the build button stays hidden.
		for (int i = 0; i < baseBuildCost.Length; i++) {
			GameObject child = getObjectAt(i);
			BtnNeedItemScript script = child.GetComponent<BtnNeedItemScript>();
			if (!script.isEnoughItems()) {
				isEveryThingDone = false;
				break;
			}
		}
		lNotEnoughtItems.SetActive(!isEveryThingDone);
		btnBuildBase.SetActive(isEveryThingDone);
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnNeedItemScript script = newButton.GetComponent<BtnNeedItemScript>();
		// Each button gets its index into the cost array.
		script.initAs(position, this);
	}
	
	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		BtnNeedItemScript script = updateButton.GetComponent<BtnNeedItemScript>();
		script.refresh();
	}

	public void onClickedBuild()
	{
		FactorySound.factory().playBuildBase();
		if (delegateDialog != null) {
			delegateDialog(0, TORVORODialogButtonType.DialogOK);
		}
		onHide();
	}
}

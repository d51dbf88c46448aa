/*
 * Teleport dialog. Fixed base buttons take ids from their array index, and grid buttons take their
 * position plus 5, matching the building indices that checkIfTeleportExist scans from 5 upward.
 * Choosing a button teleports the player to that building's stored position if it is built, then
 * reports OK and hides.
 */
using UnityEngine;

public class TeleportGUI : TORVOROGridGuiPanelInterface
{
	public Sprite baseSprite;
	public Sprite teleportSprite;

	public BtnTeleportScript[] basesTeleports;

	public GameObject lNoTeleports;
	public GameObject gridScrollView;

	public static TeleportGUI create(DelegateOnDialogClicked del)
	{
		var tGui = TORVOROGuiPanelInterface.create<TeleportGUI>("Prefab/Dialogs/DialogTeleportUI", "DialogTeleportUI");
		tGui.setDelegate(del);
		return tGui;
	}

	public override void onShowUpdate()
	{
		PlayerController.world().checkIfWeCanBuildTeleport();

		for (var i = 0; i < basesTeleports.Length; i++)
		{
			basesTeleports[i].initAs(i, this);
		}

		createGridWith(PlayerController.world().getNumberOfBuildedTeleports());
		updateGridToCount(PlayerController.world().getNumberOfBuildedTeleports());

		updateBases();

		// Only buildings from index 5 on count as teleports. With none built, the empty label
		// replaces the scroll view.
		if (checkIfTeleportExist())
		{
			lNoTeleports.SetActive(false);
			gridScrollView.SetActive(true);
		}
		else
		{
			lNoTeleports.SetActive(true);
			gridScrollView.SetActive(false);
		}
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnTeleportScript teleportButton = newButton.GetComponent<BtnTeleportScript>();
		teleportButton.initAs(position + 5, this);
	}

	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		BtnTeleportScript teleportButton = updateButton.GetComponent<BtnTeleportScript>();
		teleportButton.refresh();
	}

	private bool checkIfTeleportExist()
	{
		for (int i = 5; i < PlayerController.world().baseBuildings.Length; i++)
		{
			if (PlayerController.world().baseBuildings[i].isBuild)
			{
				return true;
			}
		}
		return false;
	}

	private void updateBases()
	{
		for (var i = 0; i < basesTeleports.Length; i++)
		{
			basesTeleports[i].refresh();
		}
	}

	public override void onNotifyFromButton(int btnID, int actionID)
	{
		// The delegate is notified and the panel hides even when the building is not built and no
		// teleport happens.
		BuildData building = PlayerController.world().baseBuildings[btnID];
		if (building.isBuild)
		{
			InGameController.get().teleportPlayerTo(building.baseTeleportX, building.baseTeleportY);
		}

		if (delegateDialog != null)
		{
			delegateDialog(0, TORVORODialogButtonType.DialogOK);
		}

		this.onHide();
	}
	/// <summary>
	/// The overload that takes a sender does nothing.
	/// </summary>
	public override void onNotifyFromButton(int btnID, int actionID, GameObject sender)
	{
	}
}

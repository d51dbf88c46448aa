/*
 * Shows a grid of seven mission buttons. Each created button is bound to its position and this
 * panel, and each show refreshes the buttons and updates the counters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionsGUI : TORVOROGridGuiPanelInterface
{
	private ArrayList missionArray;
    
	public override void onShowUpdate()
	{
		createGridWith(7);

		updateCounters();
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnMissionsScript btnMissionsHandler = newButton.GetComponent<BtnMissionsScript>();
		btnMissionsHandler.initAs(position, this);
	}

	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		BtnMissionsScript btnMissionsHandler = updateButton.GetComponent<BtnMissionsScript>();
		btnMissionsHandler.refresh();
	}
}

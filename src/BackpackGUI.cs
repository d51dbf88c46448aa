/*
 * Shows the player's minerals that have a non-zero count in a vertical grid, and lets a tap throw
 * away one unit. refreshMineralGrid rebuilds the id list, redraws the grid, the capacity label and
 * the empty-state label, and resets the scroll view. getCountOfGrid gives the base grid the list
 * size. Every button notification removes one unit of the tapped mineral.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackpackGUI : TORVOROVerticalGridGuiPanelInterface {
	public UILabel lNoMinerals;
	public IcoValueScript icoValueMinerals;
	public UIScrollView mainScrollView;

	/** List with the minerals ids we have to show */
	List<int> idsList = new List<int>();

	public override void onAwake(TORVOROData data) {
		createGrid();
		icoValueMinerals.initAsText(GameIds.Ico_Capacity_Items, "");
	}
	
	public override int getCountOfGrid(){
		return idsList.Count;
	}
		
	private void refreshMineralGrid() {
		if (PlayerController.get() == null) {
			return;
		}
		int numberOfMinerals = PlayerController.get().getAllNonZeroMineralsCount();
		idsList = new List<int>();
		// The walk starts at id 0, and each next search begins one past the last id found; -1 ends
		// it. The loop is capped by the non-zero count, so 3 minerals allow the first id plus at
		// most three more searches.
		int id = PlayerController.get().getNonZeroMineralStartingFrom(0);
		if (id != -1) {
			idsList.Add(id);
			for (int i = 0; i < numberOfMinerals; i++) {
				id = PlayerController.get().getNonZeroMineralStartingFrom(id + 1);
				if (id == -1) {
					break;
				}
				idsList.Add(id);
			}
		}
		updateGrid();
		refreshGrid();

		icoValueMinerals.refreshAsText("" + PlayerController.get().getCurrentMineralCapacity() + "/" + PlayerController.get().getMaxMineralCapacity());
		if (numberOfMinerals > 0) {
			lNoMinerals.gameObject.SetActive(false);
		} else {
			lNoMinerals.gameObject.SetActive(true);
		}
		TORVOROUtils.resetScrollView (this, mainScrollView);
	}
	
	public override void onShowUpdate(){
		refreshMineralGrid();
	}

	public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position){
		// Cells are hidden when the list is empty or the position is past its end.
		if (idsList== null || idsList.Count == 0 || position >= idsList.Count) {
			newButton.gameObject.SetActive(false);
			return;
		}
		BtnBackpackMineral script = (BtnBackpackMineral)newButton;
		newButton.gameObject.SetActive(true);
		script.initAs(idsList[position], this);
	}

	private void onRemoveItemIn(int btnID){
		int count = PlayerController.get().addMineralCountFor(btnID, -1);
		// When the last unit is gone, that mineral must leave the list, so the whole grid is
		// rebuilt. Otherwise only the sound, the capacity label and the buttons are refreshed, and
		// the scroll position is not reset.
		if (count <= 0) {
			refreshMineralGrid();
		} else {
			FactorySound.factory().playThrowMineral();
			icoValueMinerals.refreshAsText("" + PlayerController.get().getCurrentMineralCapacity() + "/" + PlayerController.get().getMaxMineralCapacity());
			refreshGrid();
		}
	}

	public override void onNotifyFromButton(int btnID, int actionID){
		onRemoveItemIn(btnID);
	}
}

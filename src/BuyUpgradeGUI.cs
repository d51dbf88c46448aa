/*
 * Lists the digger upgrades available to the current city digger in a vertical grid.
 * checkVisibleUpdates rebuilds the id list from upgrades that are available both in GameData and
 * in that digger's data, and rebuilds the grid only when the count changes. refreshGrid then
 * redraws the buttons. Tapping an upgrade opens a preview dialog, and closing it refreshes this
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyUpgradeGUI : TORVOROVerticalGridGuiPanelInterface {
	public IcoValueScript upgradesIco;
	List<int> idsList = new List<int>();

	public override void onAwake(TORVOROData data) {
		checkVisibleUpdates();
		createGrid();
	}

	private void checkVisibleUpdates()
	{
		// The old count is kept so updateGrid runs only when the list size changes. Going from 4
		// to 3 rebuilds the grid; staying at 4 relies on the later refreshGrid.
		int cnt = idsList.Count;
		idsList = new List<int>();
		DiggerData diggerData = GC.diggerData(GC.cityDigger().diggerID);
		for (int i = 0; i < GameData.NumberOfDiggersUpdates; i++) {
			if (GameData.isDiggerUpgradeAvailableFor(i) && diggerData.isDiggerUpgradeAvailableFor(i)) {
				idsList.Add(i);
			}
		}
		if (cnt != idsList.Count) {
			updateGrid();
		}
	}
	
	public override int getCountOfGrid(){
		return idsList.Count;
	}

	public override void onShowUpdate() {
		checkVisibleUpdates();
		// The label shows current and max upgrades, e.g. "3 / 5".
		upgradesIco.initAsText(GameIds.Ico_Upgrades, ""+GC.cityDigger().getCurrentUpgrades() + " / " + GC.cityDigger().getCurrentMaxUpgrades());
		updateCounters();

		refreshGrid();
	}

	private bool hasAnyUpdate (int position)
	{
		int playingDiggerId = GC.cityDigger().diggerID;
		int lvl = GC.digger(playingDiggerId).getLevelFor((GameIds)position);
		// Returns true once that upgrade's level for the playing digger is above zero.
		if (lvl > 0) {
			return true;
		}
		return false;
	}

	public override void OnCreateButton (TORVOROButtonBaseScript newButton, int position){
		BtnUpgradeDiggerScript script = (BtnUpgradeDiggerScript)newButton;
		script.initAs(idsList[position], this);
	}

	public override void onNotifyFromButton(int btnID, int actionID, GameObject sender){
		UpdatePreviewDiggerGUI updatePreviewDiggerGUI = UpdatePreviewDiggerGUI.create();
		updatePreviewDiggerGUI.showPreviewFor(btnID);
		updatePreviewDiggerGUI.setParent(this);
		// Whatever button closes the preview, the panel re-runs onShowUpdate so changes show up.
		updatePreviewDiggerGUI.setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			onShowUpdate();
		});
	}

	public void onClickLockedUpdate()
	{
		updateCounters();
	}

	public void refreshAfterBuyItem()
	{
		upgradesIco.initAsText(GameIds.Ico_Upgrades, ""+GC.cityDigger().getCurrentUpgrades() + " / " + GC.cityDigger().getCurrentMaxUpgrades());
		updateCounters();
		refreshGrid();
	}
}

/*
 * Shows upgrade stat buttons for the city digger and the cost of raising its level. Each show
 * rebuilds the grid over NumberOfDiggersUpdates positions, hides the positions GameData marks as
 * unavailable, then refreshes costs and the level panel. Costs are read for the current level from
 * diggerUpdateDiamondCost and diggerUpdateMoneyCost; they are hidden along with the button at max
 * level or when the button may not show. A paid upgrade raises the level, saves, redraws and opens
 * DialogShowUpdatesDataGUI for the digger.
 */
using UnityEngine;

public class DiggerStatsGUI : TORVOROGridGuiPanelInterface {
    public LevelPanelScript levelPanel;
    public ValueScript updateCostDiamonds;
    public ValueScript updateCostPills;
    public DiggerButton btnUpdate;

    public override void onShowUpdate() {
	this.createGridWith(GameData.NumberOfDiggersUpdates, false);
	this.updateGrid();
	this.updateCounters();
	this.refreshDiggerCostAndLevels();
    }

    void refreshDiggerCostAndLevels() {
	var diggerId = GC.cityDigger().diggerID;
	var lvl = GC.cityDigger().getCurrentLevel();
	if (GC.cityDigger().isMaxDiggerLevel() == true) {
	  this.updateCostPills.hide();
	  this.updateCostDiamonds.hide();
	  this.btnUpdate.gameObject.SetActive(false);
	}
	else if (GC.cityDigger().canShowUpdateDiggerButton() == true) {
	  this.updateCostPills.show();
	  this.updateCostDiamonds.show();
	  this.btnUpdate.gameObject.SetActive(true);

	  long diamondsNeeded = TORVORO.data().getIArrayValue("diggerUpdateDiamondCost", lvl, 0);
	  long moneyNeeded = TORVORO.data().getIArrayValue("diggerUpdateMoneyCost", lvl, 0);

	  this.updateCostPills.initAs(GameIds.Ico_Coins, moneyNeeded);
	  this.updateCostDiamonds.initAs(GameIds.Ico_Diamonds, diamondsNeeded);
	}
	else {
	  this.updateCostPills.hide();
	  this.updateCostDiamonds.hide();
	  this.btnUpdate.gameObject.SetActive(false);
	}

	this.levelPanel.showLevel(diggerId);
	this.updateCounters();
    }

    protected override void OnCreateButton(GameObject newButton, int position) {
	if (GameData.isDiggerUpgradeAvailableFor(position) == false) {
	  //not visible
	  newButton.SetActive(false);
	  return;
	}
	newButton.SetActive(true);
	var script = newButton.GetComponent<BtnUserItemStatsScript>();
	script.diggerID = GC.cityDigger().diggerID;
	script.initAs(position, null);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position) {
	if (GameData.isDiggerUpgradeAvailableFor(position) == false) {
	  updateButton.SetActive(false);
	  return;
	}
	updateButton.SetActive(true);
	var script = updateButton.GetComponent<BtnUserItemStatsScript>();
	script.diggerID = GC.cityDigger().diggerID;
	script.refresh();
    }

    public void onClickedUpdatePlayer() {
	//next tier for level
	var lvl = GC.cityDigger().getCurrentLevel();
	long diamondsNeeded = TORVORO.data().getIArrayValue("diggerUpdateDiamondCost", lvl, 0);
	long moneyNeeded = TORVORO.data().getIArrayValue("diggerUpdateMoneyCost", lvl, 0);

	// When tryToBuyForMoneyAndDiamonds returns false the method returns here, and any upgrade then
	// comes only from the callback reporting success; when it returns true the upgrade is applied
	// directly below.
	if (GUtils.tryToBuyForMoneyAndDiamonds(moneyNeeded, diamondsNeeded, (bool success) => {
	  if (success == true) {
	    this.setPlayerUpdated();
	  }


	}) == false) {
	  return;
	}

	this.setPlayerUpdated();
    }

    void setPlayerUpdated() {
	// Saving comes right after the level change and before the redraw, so the stored level matches
	// what the refreshed panel shows.
	GC.cityDigger().upgradeDiggerLevel();
	GC.get().saveConfig();
	this.onShowUpdate();
	DialogShowUpdatesDataGUI.create().showFor(GC.cityDigger().diggerID);
	FactorySound.factory().playUpgradeDiggerOnNewTier();
    }
}

/*
 * Shows the unlocked actions in a horizontal buy grid and, in a second grid, one number button for
 * each action id that has data. getNumberOfUnlockedActions rebuilds idsList, which getCountOfGrid
 * and OnCreateButton read. That is why it runs before the grid is created in onAwake and before
 * the refresh in onShowUpdate. The second grid is built through static helpers whose delegates
 * hide cells for ids without ActionData. Any button notification redraws the panel, plays the buy
 * sound and saves the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyActionsGUI : TORVOROHorizontalGridGuiPanelInterface
{
	public GameObject noActionAvailable;
	public GameObject oneUserActionNumberBtn;
	public UIGrid secondGrid;
	
	public IcoValueScript maxActionsIcoValue;

	private List<GameObject> staticActionList = new List<GameObject>();

	public override void onAwake(TORVOROData data){
		// idsList must be filled before createGrid, because both the cell count and each cell's id
		// come from it.
		getNumberOfUnlockedActions();
		createGrid();
		updateGrid();
		createGridForStaticAction();
	}

	/**
	 * @Return the count of the active action or reprezent them locked or unlocked
	 */
	public override int getCountOfGrid(){
		return idsList.Count;
	}
	
	public override void onShowUpdate(){
		PlayerController.world().checkIfWeCanBuildTeleport();
		int numberOfUnlockedActions = getNumberOfUnlockedActions();

		refreshGrid();
		updateSecondGrid();
		// The empty-state object shows only when no action is unlocked.
		if (numberOfUnlockedActions == 0) {
			noActionAvailable.SetActive(true);
		} else {
			noActionAvailable.SetActive(false);
		}
		// The capacity label reads current over max, e.g. "1/3".
		maxActionsIcoValue.initAsText(GameIds.Ico_Capacity_Items, "" + PlayerController.get().getCurrentActionCapacity() + "/" + PlayerController.get().getMaxActionsCapacity());
	}

	public override void onNotifyFromButton(int btnID, int actionID){
		onShowUpdate();
		FactorySound.factory ().playBuyButton();
		PlayerController.get().save(true);
	}

	public override void OnCreateButton (TORVOROButtonBaseScript newButton, int position){
		BtnBuyActionScript script = (BtnBuyActionScript)newButton;
		script.initAs(idsList[position], this);
		script.refresh();
	}
	
	private void createGridForStaticAction()
	{
		// There is one cell per action id up to ACTIONS_COUNT, and the cell position is used
		// directly as the action id.
		TORVOROGridGuiPanelInterface.createGridWith(secondGrid, oneUserActionNumberBtn, ref staticActionList, DiggerGameConfig.ACTIONS_COUNT, false, delegate(GameObject newButton, int position) {
			ActionData actionData = GameData.getActionFor(position);
			if (actionData == null) {
				newButton.SetActive(false);
				return;
			}	
			newButton.SetActive(true);
			
			BtnUserActionNumberScript script = newButton.GetComponent<BtnUserActionNumberScript>();
			script.initAs(position, this);
		});
	}
	
	private void updateSecondGrid(){
		TORVOROGridGuiPanelInterface.updateGrid(secondGrid, ref staticActionList, delegate(GameObject updateButton, int position) {
			ActionData actionData = GameData.getActionFor(position);
			if (actionData == null) {
				updateButton.SetActive(false);
				return;
			}	
			updateButton.SetActive(true);
			BtnUserActionNumberScript script = updateButton.GetComponent<BtnUserActionNumberScript>();
			script.refresh();
		});
		
		// The warning is logged after the update when the second grid has no buttons.
		if (staticActionList == null || staticActionList.Count == 0) {
			TORVOROBaseAbstract.w("There is no children !!!!");
			return;
		}
	}

	/** List with the ids of the action we have to show */
	List<int> idsList = new List<int>();

	/**
	 * Check if there is any unlocked actions 
	 * 
	 * @return NumberOfUnlockedActons
	 */
	private int getNumberOfUnlockedActions()
	{
		// Only ids that have data and are unlocked are counted, so the return value equals
		// idsList.Count.
		idsList = new List<int>();
		int numberOfActions = 0;
		for (int i = 0; i < DiggerGameConfig.ACTIONS_COUNT; i++) {
			ActionData actionData = GameData.getActionFor(i);
			if (actionData == null) {
				continue;
			}
			if (GC.game().isUnlockedAction((GameIds)i)) {
				numberOfActions ++;
				idsList.Add(i);
			}
		}
		return numberOfActions;
	}
}

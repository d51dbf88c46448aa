/*
 * Lets the player choose which unlocked actions fill the active action slots. onAwake builds a
 * list of action ids that are unlocked and not yet in a slot, then creates a 30-cell grid from it.
 * onShowUpdate rebuilds that list, resizes the grid and reinitialises the active-slot buttons.
 * Each grid cell shows the list entry at its own index. A button notification either clears a slot
 * or puts an action into the first empty slot of four, then saves and redraws.
 */
using UnityEngine;
using System.Collections;

public class BackpackActionsChangeGUI : RapidGridPanel
{
	public BtnBackpackActions[] btnActiveActions;
	public IcoValueScript icoValueActions;
	
	/** Position on witch the button was clicked, eg. 0, 1, 2 or 3 */
	public int positionOfButton = 0;
	
	public UILabel lNoActions;
	
	/** Array with the ids of the ations that are available now. */
	ArrayList actionsAvailable;

	public static BackpackActionsChangeGUI create ()
	{
		return TORVOROGuiPanelInterface.create<BackpackActionsChangeGUI> ("Prefab/Dialogs/DialogActionUI", "BackpackActionsChangeGUI");
	}
	
	public override void onAwake (TORVOROData data)
	{
		getAvailableActions();
		// The list must be filled before the grid is created, because OnCreateButton reads it.
		// Thirty cells are made here, and onShowUpdate later resizes the grid to the real count.
		createGridWith(30, false);
	}
	
	private void updateActiveActions ()	{
		for (int i = 0; i < btnActiveActions.Length; i++) {
			btnActiveActions[i].initAs(i, this);
		}
		// The capacity label reads current over max, e.g. "2/4".
		icoValueActions.initAsText(GameIds.Ico_Capacity_Items, "" + PlayerController.get().getCurrentActionCapacity() + "/" + PlayerController.get().getMaxActionsCapacity());
	}
	
	public override void onShowUpdate ()
	{
		int countOfActions = getAvailableActions();
		if (countOfActions > 0) {
			lNoActions.gameObject.SetActive(false);
		} else {
			lNoActions.gameObject.SetActive(true);
		}
		updateGridToCount(countOfActions);
		updateActiveActions();
	}

	private int getAvailableActions ()
	{
		int counter = 0;
		actionsAvailable = new ArrayList();
		// Every id from 0 to ACTIONS_COUNT-1 is checked, and ids that have no data, are locked or
		// already sit in a slot are skipped. The counter therefore always equals the list size.
		for (int i = 0; i < DiggerGameConfig.ACTIONS_COUNT; i++){
			ActionData actionData = GameData.getActionFor(i);
			if (actionData == null) {
				continue;
			}
			if (GC.game().isUnlockedAction((GameIds)i)) {
				if (PlayerController.get().isActionAlreadySelected((GameIds)i)) {
					continue;
				}
				actionsAvailable.Add(i);
				counter++;
			}
		}
		return counter;
	}

	protected override void OnCreateButton(GameObject newButton, int position){
		BtnBackpackActionsChoose backpackActionsChoose = newButton.GetComponent<BtnBackpackActionsChoose>();
		// Cells past the end of the list are hidden; with 3 available actions, positions 3 and up
		// are deactivated.
		if (actionsAvailable.Count <= position) {
			backpackActionsChoose.gameObject.SetActive(false);
			return;
		}
		backpackActionsChoose.initAs((int)actionsAvailable[position], this);
		if (!GC.game().isUnlockedAction((GameIds)backpackActionsChoose.getBtnId())) {
			backpackActionsChoose.gameObject.SetActive(false);				
		} else {
			backpackActionsChoose.gameObject.SetActive(true);				
		}
	}

	protected override void OnUpdateButton(GameObject updateButton, int position){
		BtnBackpackActionsChoose backpackActionsChoose = updateButton.GetComponent<BtnBackpackActionsChoose>();
		if (actionsAvailable.Count <= position) {
			backpackActionsChoose.gameObject.SetActive(false);
			return;
		}
		backpackActionsChoose.initAs((int)actionsAvailable[position], this);
		// Unlike creation, an update also calls refreshAs with the same id.
		backpackActionsChoose.refreshAs((int)actionsAvailable[position]);
		if (!GC.game().isUnlockedAction((GameIds)backpackActionsChoose.getBtnId())) {
			backpackActionsChoose.gameObject.SetActive(false);				
		} else {
			backpackActionsChoose.gameObject.SetActive(true);				
		}
	}

	public override void onNotifyFromButton(int btnID, int actionID){
		// Action id 10 means clear: the slot numbered btnID is set to -1. Any other id means pick,
		// with btnID as the action.
		if (actionID == 10) {
			PlayerController.get().setActiveActionByIdAndPos(-1, btnID);
		} else {
			int position = -1;
			// The four slots are searched in order for the first one holding ActionNone. If slots
			// 0 and 1 are taken, the action goes to slot 2; if all four are full, nothing is saved
			// or redrawn.
			for (int i = 0; i < 4; i++) {
				if (PlayerController.get().getActiveUserActionForPos(i) == GameIds.ActionNone) {
					position = i;
					break;
				}
			}
			if (position == -1) {
				// There is no free place for action
				return;
			}
			PlayerController.get().setActiveActionByIdAndPos(btnID, position);
		}
		// The change is saved, then the panel is rebuilt so the placed action leaves the choice
		// list.
		PlayerController.get ().save(true);
		onShowUpdate();
	}
}

/*
 * Shows and drives one action in the upgrade screen. Depending on player progress it shows one of
 * four states: level-required, maxed, locked with a diamond unlock price, or normal with a level
 * and an upgrade price. refresh checks the states in that order, and the two click handlers spend
 * diamonds to upgrade or unlock before they refresh and notify the parent. btnID is the id passed
 * to GameData.getActionFor and cast to GameIds for the game-state queries.
 */
using System;
using UnityEngine;

public class BtnUpgradeItemsScript : TORVOROButtonBaseScript
{
	public GameObject goNormal;
	public GameObject goFull;
	public GameObject goLocked;
	public GameObject goRequired;
	public GameObject icoLocked;
	public UILabel lLVL;
	public UILabel lName;
	public UI2DSprite icoSprite;

	public IcoValueScript icoValueUpdatePrice;
	public IcoValueScript icoValueUlockPrice;
	public UILabel requiredLevelLabel;

	protected override void initButton()
	{
		// A missing action data entry leaves the button untouched.
		ActionData actionData = GameData.getActionFor(btnID);

		if(actionData == null)
		{
			return;
		}

		icoValueUlockPrice.initAs(GameIds.Ico_Diamonds,actionData.actions_unlock_cost);
		// The upgrade price starts at 0 and is filled by refresh only in the normal state.
		icoValueUpdatePrice.initAs(GameIds.Ico_Diamonds,0);

		icoSprite.sprite2D = GlobalSprites.factory().getActionItem((int)actionData.type);
		lName.text = TextsUtils.getActionName(actionData.ID);
		refresh ();
	}

	public override void refresh()
	{
        ActionData actionData = GameData.getActionFor(btnID);
        // Checked first: below the required user level the action shows as level-gated even if it
        // is unlocked or maxed.
        if (actionData.actions_required_user_level_to_unlock > GC.game().getUserLevel())
        {

			lLVL.gameObject.SetActive(false);
			goNormal.SetActive(false);
			goFull.SetActive(false);
			goLocked.SetActive(false);
			goRequired.SetActive(true);
			icoLocked.SetActive(true);

            // The required level is shown plus one, matching the zero-based levels shown
            // elsewhere. A stored requirement of 4 displays as 5.
            requiredLevelLabel.text = "" + (actionData.actions_required_user_level_to_unlock +1);
            return;
		}


		// Maxed actions hide both price panels and show only the final level.
		if(GC.game ().isMaxActionForId((GameIds)btnID))
		{
			lLVL.gameObject.SetActive(true);
			
			int levelOfAction = GC.game().getActionLevelForId((GameIds)btnID);

			// A stored action level of 0 displays as "1".
			lLVL.text = "" + TORVOROLoc.Get("global_lvl") + " " + (levelOfAction+1);

			goNormal.SetActive(false);
			goFull.SetActive(true);
			goLocked.SetActive(false);
			goRequired.SetActive(false);

			icoLocked.SetActive(false);

			return;
		}

		// Locked actions show only the unlock price, so no upgrade price is computed here.
		if(!GC.game().isUnlockedAction((GameIds)btnID))
		{
			lLVL.gameObject.SetActive(false);
			goNormal.SetActive(false);
			goFull.SetActive(false);
			goLocked.SetActive(true);
			goRequired.SetActive(false);
			icoLocked.SetActive(true);

			
			long unlockCost = actionData.actions_unlock_cost;

			icoValueUlockPrice.refreshAs(unlockCost);


			return;
		}

		lLVL.gameObject.SetActive(true);
		goNormal.SetActive(true);
		goFull.SetActive(false);
		goLocked.SetActive(false);
		goRequired.SetActive(false);
		icoLocked.SetActive(false);


		int actionLevel = GC.game().getActionLevelForId((GameIds)btnID);

		lLVL.text = "" + TORVOROLoc.Get("global_lvl") + " " + (actionLevel+1);

		long updatePrice = GC.game().getActionUpdatePriceForId((GameIds)btnID);
		icoValueUpdatePrice.refreshAs(updatePrice);


	}

	/// <summary>
	/// Upgrades only an unlocked, non-maxed action. The diamond spend must succeed, as reported by
	/// the returned flag, before the level rises.
	/// </summary>
	public override void onClickedButton()
	{
		if(!GC.game().isUnlockedAction((GameIds)btnID))
		{
			return;
		}

		if(GC.game ().isMaxActionForId((GameIds)btnID))
		{
			return;
		}

		if(!GUtils.tryToBuyForDiamonds(GC.game().getActionUpdatePriceForId((GameIds)btnID),delegate(bool success){
			
		}))
		{
			return;
		}

		FactorySound.factory ().playBuyButton ();

		// The level is raised before refresh, so the label and the next price reflect the new
		// level.
		GC.game().updateActionWithId((GameIds)btnID);
		refresh();
		notifyParentWithId(-1);
	}

	/// <summary>
	/// Unlocks a locked action for its configured diamond cost, then redraws, notifies the parent
	/// and shows the new-action panel.
	/// </summary>
	public void onClickedUnlockedButton()
	{
		if(GC.game().isUnlockedAction((GameIds)btnID))
		{
			return;
		}

		if(!GUtils.tryToBuyForDiamonds(GameData.getActionFor (btnID).actions_unlock_cost,delegate(bool success){
			
		}))
		{
			return;
		}

		GC.game().unlockActions((GameIds)btnID);
		refresh();
		notifyParentWithId(-1);

		ActionData actionData = GameData.getActionFor(btnID);

		UnlockedNewItemPanelUI.createActionPanel().showAsUnlockNewAction(actionData.ID);
	}

	public override void onShowTooltip()
	{
		ActionTooltip.create((GameIds)GameData.getActionFor(btnID).ID).onShow();
	}
}

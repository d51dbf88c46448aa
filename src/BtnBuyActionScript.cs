/*
 * Button that shows and sells one action item, identified by btnID. While the action is locked it
 * shows a lock; otherwise it shows the price. A click buys one unit for money after checking free
 * action capacity. recountTotalCost recomputes the price on every refresh and every purchase.
 */
using UnityEngine;

public class BtnBuyActionScript : TORVOROButtonBaseScript 
{
	public UILabel lName;
	public UI2DSprite icoMineral;
	public ValueScript icoValueCost;

	public GameObject btnBuy;
	public GameObject icoLock;

	protected override void initButton()
	{
		ActionData actionData = GameData.getActionFor(btnID);
		if (actionData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		long cost = recountTotalCost();

		icoValueCost.initAs(GameIds.Ico_Coins, cost);

		icoMineral.sprite2D = GlobalSprites.factory().getActionItem(btnID);

		lName.text = TextsUtils.getActionName(btnID); 

		refresh ();
	}

	public override void refresh()
	{
		if (!GC.game().isUnlockedAction ((GameIds)btnID))
		{
			icoValueCost.gameObject.SetActive(false);

			btnBuy.SetActive(false);
			icoLock.SetActive(true);

			return;
		}

		icoLock.SetActive(false);
		btnBuy.SetActive(true);

		icoValueCost.gameObject.SetActive(true);

		long cost = recountTotalCost();
		
		icoValueCost.refreshAs(cost);
	}

	private long recountTotalCost()
	{
		long cost = GameData.getActionFor(btnID).actions_cost_in_game;

		// Id 8 takes its base price from the teleport cost instead of the plain in-game cost.
		if (btnID == 8)
		{
			cost = GameData.getActionFor(btnID).getTeleportCost();
		}

		cost = GUtils.getRecountedUpdatePrice(cost);

		int actionLevel = PlayerController.get().getActionLevelFor((GameIds)btnID);
		// Each action level subtracts a truncated tenth of the recounted cost. For example, cost
		// 1000 at level 2 gives 1000 - 2*100 = 800, and level 10 brings it to 0.
		cost -= actionLevel * (long)(0.1f * cost);

		return cost;
	}


	public override void onClickedButton()
	{
		if (PlayerController.get().getCurrentActionCapacity() >= PlayerController.get().getMaxActionsCapacity())
		{
			DialogUtils.showDialogYes(delegate(int dialogId, TORVORODialogButtonType dialog) {
				// do nothing
			}, TORVOROLoc.Get("dialog_no_more_place_for_item"));

			return;
		}

		// When tryToBuyForMoney returns false, its callback decides and grants the action only on
		// success. A true return grants the action immediately.
		if (!GUtils.tryToBuyForMoney(recountTotalCost(), delegate(bool success) 
		{
			if (success)
			{
				setActions();
			}

		}))
		{
			return;
		}

		setActions();
	}

	private void setActions()
	{
		FactorySound.factory().playBuyButton();
		PlayerController.get().addActionNumberForId((GameIds) btnID);
		refresh();

		notifyParentWithId(-1);
	}

	public override void onShowTooltip()
	{
		ActionTooltip.create((GameIds)btnID).onShow();
	}

	public bool isActiveInBottomBar()
	{
		for (int i = 0; i < 4; i++)
		{
			GameIds activeAction = PlayerController.get().getActiveUserActionForPos(i);
			if (activeAction == GameIds.ActionNone)
			{
				continue;
			}

			// Bottom-bar slots hold action ids offset by 200 from btnID.
			if ((int)activeAction == (btnID + 200))
			{
				return true;
			}
		}

		return false;
	}

}

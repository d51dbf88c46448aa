/*
 * Shop panel for selling backpack minerals, refilling fuel and repairing. Each show updates the
 * counters, prices the missing fuel and life, and rebuilds the mineral grid with one button per
 * mineral held in a non-zero amount. Buttons are filled in order, each finding the next non-zero
 * mineral after the one held by the previous button. Every purchase or sale changes the player's
 * data, refreshes the panel and saves.
 */
using UnityEngine;

public class RepairFuelSellGUI : TORVOROGridGuiPanelInterface
{
	public UIGrid toAddItemsGrid;
	public UILabel lNoMineralToSell;
	public IcoValueScript icoValueMineralTotal;
	public IcoValueScript icoValuePillsTotal;
	public UIButton btnSellAll;


	public IcoValueScript icoValueRefill;
	public IcoValueScript icoValueRepair;

	public UIButton btnRefill;
	public UIButton btnRepair;


	private int mineralNumber;

	public override void onAwake(TORVOROData data)
	{
		createGridWith(2);
	}

	public override void onShowUpdate()
	{
		updateCounters();

		checkFuelAndRepair();

		checkMineralNumber();
	}

	private void checkMineralNumber()
	{
		mineralNumber = PlayerController.get().getAllNonZeroMineralsCount();
		ulong totalValue = PlayerController.get().getAllNonZeroMineralsValue();
		// The grid is resized to the number of held minerals. With none, the empty label replaces
		// the list and the sell-all button.
		createGridWith(mineralNumber);
		updateGridToCount(mineralNumber);
		icoValuePillsTotal.gameObject.SetActive(false);

		icoValueMineralTotal.initAs(GameIds.Ico_Coins, totalValue);

		if (mineralNumber > 0)
		{
			lNoMineralToSell.gameObject.SetActive(false);
			btnSellAll.gameObject.SetActive(true);
			toAddItemsGrid.gameObject.SetActive(true);
			toAddItemsGrid.enabled = true;
			updateGrid();
				
		}
		else
		{
			toAddItemsGrid.gameObject.SetActive(false);
			btnSellAll.gameObject.SetActive(false);
			lNoMineralToSell.gameObject.SetActive(true);
		}
	}

	private void checkFuelAndRepair()
	{
		float countRef = PlayerController.get().getMaxFuel() - PlayerController.world().activeFuel;

		// Refill shows only when more than 0.25 fuel is missing; for example, max 10 with 9.8 left
		// hides it.
		if (countRef <= 0.25f)
		{
			btnRefill.gameObject.SetActive(false);
			icoValueRefill.refreshAs(0);
		}
		else
		{
			btnRefill.gameObject.SetActive(true);
			icoValueRefill.refreshAs(GUtils.recountFuelPrice(countRef));
		}

		countRef = PlayerController.get().getMaxLife() - PlayerController.world().activeLife;

		// Repair shows only when more than 1 life point is missing.
		if (countRef <= 1)
		{
			btnRepair.gameObject.SetActive(false);
			icoValueRepair.refreshAs(0);
		}
		else
		{
			btnRepair.gameObject.SetActive(true);
			icoValueRepair.refreshAs(GUtils.recountLifePrice(countRef));
		}
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnMineralSellScript btnMineralInitHandler = newButton.GetComponent<BtnMineralSellScript>();
		btnMineralInitHandler.initAs(position,this);
	}

	protected override void OnUpdateButton(GameObject updateButton, GameObject prevUpdatedButton, int position)
	{
		// Each button chains from the previous one: if that button holds mineral 4, the search
		// starts at 5. This gives each held mineral one button, in ascending id order.
		int id = -1;
		if (prevUpdatedButton == null)
		{
			id = PlayerController.get().getNonZeroMineralStartingFrom(0);
		}
		else
		{
			BtnMineralSellScript btnMineralHandlerPrev = prevUpdatedButton.GetComponent<BtnMineralSellScript>();
			id = PlayerController.get().getNonZeroMineralStartingFrom(btnMineralHandlerPrev.getBtnId() + 1);
		}

		BtnMineralSellScript btnMineralHandler = updateButton.GetComponent<BtnMineralSellScript>();
		btnMineralHandler.mineralID = (MineralType)id;
		btnMineralHandler.initAs(id, this);
		btnMineralHandler.gameObject.SetActive(true);
	}


	public void onClickedSellAllMinerals()
	{
		if (PlayerController.get() == null)
			return;

		// The sale value is cast to long before it is credited to money and to the money goal.
		long value = (long)PlayerController.get().sellAllMineralsFromBackpack();
		PlayerController.get().updateMoney(value);
		PlayerController.get().callUpdateMoneyGoal();

		onShowUpdate();
		FactorySound.factory().playSellAllMineralsButton();
		PlayerController.get().save(true);
	}

	public void onClickedRefill()
	{
		float missingFuel = PlayerController.get().getMaxFuel() - PlayerController.world().activeFuel;
		long cost = GUtils.recountFuelPrice(missingFuel);
		// With too little money, the repair/refuel dialog opens instead and refreshes this panel
		// when it closes.
		if (GC.game().money < cost)
		{
			RepairRefuelDialog.showDialog().setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
			{
				onShowUpdate();
			});
			return;
		}
		GUtils.changeValueFor(GameIds.Ico_Coins, -cost);
		GC.get().refreshCounters();
		// Fuel is set to the maximum rather than raised by the priced amount.
		PlayerController.world().activeFuel = PlayerController.get().getMaxFuel();

		onShowUpdate();
		FactorySound.factory().playShopRefill();
		PlayerController.get().save(true);
	}

	public void onClickedRepair()
	{
		float missingLife = PlayerController.get().getMaxLife() - PlayerController.world().activeLife;
		long cost = GUtils.recountLifePrice(missingLife);
		if (GC.game().money < cost)
		{
			RepairRefuelDialog.showDialog().setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
			{
				onShowUpdate();
			});
			return;
		}
		GUtils.changeValueFor(GameIds.Ico_Coins, -cost);
		GC.get().refreshCounters();
		FactorySound.factory().playShopRepair();
		PlayerController.world().activeLife = PlayerController.get().getMaxLife();

		onShowUpdate();
		PlayerController.get().save(true);
	}
}

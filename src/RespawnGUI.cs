/*
 * Game-over panel that offers respawn for diamonds or, when ads allow, for a watched ad. A
 * countdown closes the panel when it runs out. Each late show reads the cost from the data store
 * (default 30), restarts the 10 s timer, and lists what will be lost: 10% of money plus the
 * current mineral and item capacity.
 */
using UnityEngine;

public class RespawnGUI : RapidPanel
{
	public UIGrid loostItemGrid;
	public IcoValueScript[] itemsWithLostCount;
	public GameObject btnFreeRespawn;

	public UI2DSprite timerSprite;
	public UILabel lTimer;

	public IcoValueScript lifeCost;

	private float timeInSec = 10;
	private int costOfLife = 30;

	public static RespawnGUI create()
	{
		return TORVOROGuiPanelInterface.create<RespawnGUI>("Panels/Game/RespawnUI", "RespawnUI");
	}

	public override void onShowLateUpdate()
	{
		stopTimer();
		// Delegates are kept across the hide done by the free respawn, so the ad callback can
		// still report.
		removeDelegatesOnHide = false;

		recountAgain();
		recalculateWhatWillBeLost();
	}

	private void recountAgain()
	{
		costOfLife = TORVORO.data().getInt("diamondRespawnCost", 30);

		bool canShowAds = GameAds.get().isNormalAdsAvailable();

		if (canShowAds && AdvertiseUtils.canShowSaveLifeAds())
		{
			btnFreeRespawn.SetActive(true);
		}
		else
		{
			btnFreeRespawn.SetActive(false);
		}

		lifeCost.initAs(GameIds.Ico_Diamonds, costOfLife);

		lTimer.text = "" + (timeInSec + 1);
		timerSprite.fillAmount = 100;

		startTimer(timeInSec * 1000);
		FactorySound.factory().playGameOver();
	}

	private void recalculateWhatWillBeLost()
	{
		int minCapa = PlayerController.get().getCurrentMineralCapacity();
		int actionCapa = PlayerController.get().getCurrentActionCapacity();
		// For example, 1,000 coins shows -100. Below 10 coins the loss rounds to 0 and the slot is
		// hidden.
		long lostMoney = (long)(GC.game().money * 0.1f);

		if (lostMoney > 0)
		{
			itemsWithLostCount[0].showObj();
			itemsWithLostCount[0].initAs(GameIds.Ico_Coins, -lostMoney);
		}
		else
		{
			itemsWithLostCount[0].hideObj();
		}

		if (minCapa > 0)
		{
			itemsWithLostCount[1].showObj();
			itemsWithLostCount[1].initAs(GameIds.Ico_Capacity_Minerals, -minCapa);
		}
		else
		{
			itemsWithLostCount[1].hideObj();
		}

		if (actionCapa > 0)
		{
			itemsWithLostCount[2].showObj();
			itemsWithLostCount[2].initAs(GameIds.Ico_Capacity_Items, -actionCapa);
		}
		else
		{
			itemsWithLostCount[2].hideObj();
		}
		
		loostItemGrid.enabled = true;
		loostItemGrid.repositionNow = true;
	}

	void Update()
	{
		updateTimer();
	}

	protected override void onTimerEnd()
	{
		lTimer.text = "";
		timerSprite.fillAmount = 0;
		onClickClose();
	}

	protected override void onTimerUpdate(float toEnd)
	{
		// The fill runs from 1 to 0 over timeInSec. The label rounds up, so 3.4 s left shows 4.
		timerSprite.fillAmount = toEnd / timeInSec;
		lTimer.text = "" + (int)(toEnd + 1);
	}

	public void onClickedRespawn()
	{
		stopTimer();
		if (GUtils.tryToBuyForDiamonds(costOfLife, (bool success) =>
		{
		}))
		{
			onReturnOK();
			FactorySound.factory().playBuyButton();
		}
		else
		{
			// A failed purchase leaves the timer stopped; after 2000 the prices and the timer are
			// set up again.
			TORVOROThread.onPostStart(this, 2000, () =>
			{
				recountAgain();
			});
		}
	}

	public void onClickedFreeRespawn()
	{
		btnFreeRespawn.SetActive(false);
		stopTimer();
		onHide();

		// Game time is frozen while the ad plays, and onReturnOK runs from the ad-end callback.
		Time.timeScale = 0;

		GameAds.get().delegateEndAds = () =>
		{
			onReturnOK();
		};
		GameAds.get().forceOpenNormalAds();
		AdvertiseUtils.incrementSaveLifeAds();
	}

	/// <summary>
	/// Reports OK with id -1 to the delegate, then hides.
	/// </summary>
	private void onReturnOK()
	{
		if (delegateDialog != null)
		{
			delegateDialog(-1, TORVORODialogButtonType.DialogOK);
		}
		onHide();
	} 
}

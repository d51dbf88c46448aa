/*
 * Shows one diamond pack, chosen by gemPackId, and sells it through the store. gemPackId indexes
 * both the store product list and the configured diamond amounts, so the two must line up.
 */
using System;

public class BtnDiamondsScript : TORVOROButtonBaseScript
{
	public int gemPackId = -1;

	public UILabel lPrice;
	public UILabel lToAdd;

	protected override void initButton()
	{
		lPrice.text = "" + GC.get().getProductPriceFor(GameData.skiDiamondsPacks[gemPackId]);
		lToAdd.text = "x " + TORVORO.data().getIArrayValue("diamondsPacks",gemPackId,0);

	}

	public void onClickedBuy()
	{
		// The parent is notified even on failure. The reward popup shows only after a successful
		// purchase.
		GC.get().onPurchaseItem(GameData.skiDiamondsPacks[gemPackId],delegate (bool success)
		                        {
			notifyParentWithId (-1);


			if(!success) {
				return;
			}
			FactorySound.factory().playClaimRewards();
			GlobalRewardAchieveGUI.create().onShowWithItem(GlobalRewardItems.create(TORVORO.data().getIArrayValue("diamondsPacks",gemPackId,0),
			                                                                        GlobalSprites.factory().getDiamond()));


		});
	}
}

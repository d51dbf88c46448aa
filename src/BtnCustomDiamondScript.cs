/*
 * Shows the diamond mega pack offer and sells it through the store purchase flow. The configured
 * total is split on screen into a paid share of 70% and a free remainder.
 */
using System;
using UnityEngine;

public class BtnCustomDiamondScript : TORVOROButtonBaseScript
{
	public UILabel lPrice;
	public UILabel lToAdd;
	public UILabel lGratis;

	protected override void initButton()
	{
		int toAdd = TORVORO.data().getInt ("diamondMegaPack",0);
		// With 100 configured diamonds: 100 × 0.7 + 0.001 = 70.001, truncated to 70, and the free
		// label shows 30. The small addend stops a product like 70 from truncating to 69 through
		// float error.
		int justDiamonds = (int)(toAdd * 0.7f + 0.001f);

		lPrice.text = "" + GC.get().getProductPriceFor(GameData.skiDiamondsMegaPack);
		lToAdd.text = "x " + justDiamonds;

		lGratis.text = "+ " + (toAdd - justDiamonds) + " "+ TORVOROLoc.Get ("diamondsmoneyui_gratis");

	}

	public void onClickedBuy()
	{
		GC.get().onPurchaseItem(GameData.skiDiamondsMegaPack,delegate (bool success)
		{
			// The parent is notified whether or not the purchase succeeded.
			notifyParentWithId (-1);
			if(!success) {
				return;
			}
			FactorySound.factory().playClaimRewards();
			// The reward popup shows the full configured amount, not only the paid share.
			GlobalRewardAchieveGUI.create().onShowWithItem(GlobalRewardItems.create(TORVORO.data ().getInt ("diamondMegaPack",0),
			                                                                        GlobalSprites.factory().getDiamond()));



		});
	}
}

/*
 * Shows a bundle that mixes several currencies and sells it through the store. The bundle's
 * amounts come from config key "specialMultiPacks_" + multiPackID, whose slots 0 to 3 are coins,
 * diamonds, pills and wood. Each slot maps to the IcoValueScript at the same index. On a
 * successful purchase the amounts are read again and shown as rewards.
 */
using System;
using UnityEngine;
using System.Collections;

public class BtnMultiPackScript : TORVOROButtonBaseScript
{

	public UILabel lPrice;
	public UIGrid mainGrid;

	public int multiPackID = -1;
	public IcoValueScript[] valueScripts;

	protected override void initButton()
	{
		lPrice.text = "" + GC.get().getProductPriceFor(GameData.skiMultiSpecialPacks[multiPackID]);

		int[] currencyPacks = TORVORO.data().getIArray("specialMultiPacks_"+multiPackID);

		for(int i = 0; i < valueScripts.Length; i++)
		{
			// A null config array or a zero amount hides that slot. Any valueScripts entry past
			// index 3 is only activated, never filled.
			if(currencyPacks == null || currencyPacks[i] == 0)
			{
				valueScripts[i].gameObject.SetActive(false);
			}
			else {
				valueScripts[i].gameObject.SetActive(true);
				switch(i)
				{
				case 0:
					// Only coins use the short money format. The other currencies print the raw
					// number.
					valueScripts[i].initAsText(GameIds.Ico_Coins,"x " + GUtils.formatMoneyShort(currencyPacks[i]));
					break;
				case 1:
					valueScripts[i].initAsText(GameIds.Ico_Diamonds,"x " + currencyPacks[i]);
					break;
				case 2:
					valueScripts[i].initAsText(GameIds.Ico_Pills,"x " + currencyPacks[i]);
					break;
				case 3:
					valueScripts[i].initAsText(GameIds.Ico_Wood,"x " + currencyPacks[i]);
					break;
				default:
					break;
				}
			}
		}

		// The grid is enabled and repositioned after the slots are toggled, so hidden slots leave
		// no gaps.
		mainGrid.enabled = true;;
		mainGrid.Reposition ();

	}

	public void onClickedBuy()
	{
		GC.get().onPurchaseItem(GameData.skiMultiSpecialPacks[multiPackID],delegate (bool success)
		{
			notifyParentWithId (-1);
			if(!success) {
				return;
			}
			FactorySound.factory().playClaimRewards();

			int[] currencyPacks = TORVORO.data().getIArray("specialMultiPacks_"+multiPackID);

			// Only currencies with a positive amount become reward items, in the order coins,
			// diamonds, pills, wood.
			ArrayList items = new ArrayList();
			if(currencyPacks[0] > 0)
			{
				items.Add(GlobalRewardItems.create(currencyPacks[0],GlobalSprites.factory().getMoney()));
			}

			if(currencyPacks[1] > 0)
			{
				items.Add(GlobalRewardItems.create(currencyPacks[1],GlobalSprites.factory().getDiamond()));
			}

			if(currencyPacks[2] > 0)
			{
				items.Add(GlobalRewardItems.create(currencyPacks[2],GlobalSprites.factory().getPills()));
			}

			if(currencyPacks[3] > 0)
			{
				items.Add(GlobalRewardItems.create(currencyPacks[3],GlobalSprites.factory().getWood()));
			}


			GlobalRewardAchieveGUI.create().onShowWithItems(items);

		});
	}
}

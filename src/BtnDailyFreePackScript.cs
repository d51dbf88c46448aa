/*
 * Offers a free coin claim whose size grows with the player's level. Claiming credits the coins,
 * saves the config, redraws the button, notifies the parent and shows a congratulation toast.
 */
using System;
using UnityEngine;


public class BtnDailyFreePackScript : TORVOROButtonBaseScript
{
	public UILabel lPrice;
	public UILabel lToAdd;
	public RapidButton btnClaim;

	public int moneyID = -1;

	public override void onAwake()
	{
	}

	/// <summary>
	/// Starts from the pack's base coins and compounds them once per user level, capped at 12
	/// rounds. With base 100, multiplier 0.1 and level 2: 100 becomes 110, then 121.
	/// </summary>
	private long getMoney ()
	{
		float multiplier = TORVORO.data().getFArrayValue ("moneyPacksLevelMultiplying", moneyID, 0f);

		long outValue = TORVORO.data().getIArrayValue("moneyPacks", moneyID, 0);
		int levelOfUser = GC.game ().getUserLevel();
		for(int i = 0; i < levelOfUser; i++)
		{
			outValue += (long)(outValue * multiplier);

			// The break runs after the round at i = 11 has been added, so at most 12 rounds apply
			// whatever the level.
			if(i > 10)
			{
				break;
			}
		}
		return outValue;
	}

	protected override void initButton()
	{
		lToAdd.text = "x " + getMoney ();
		lPrice.text = TORVOROLoc.Get ("moneyui_btn_claim");
	}

	public void updateStateAs(bool isEnabledBtn)
	{
		if(isEnabledBtn) {
			btnClaim.enableBtn ();
		} else {
			btnClaim.disableBtn ();
		}
	}

	public override void onClickedButton ()
	{
		long coins = getMoney ();

		GUtils.changeValueFor(GameIds.Ico_Coins,coins);
		GC.get().saveConfig();

		// Redraws the amount, since the saved state may have changed the level used by getMoney.
		initButton();

		notifyParentWithId (-1);
		CongratsUI cUi = CongratsUI.create();
		cUi.showToast (GlobalSprites.factory ().getMoney (), "" + coins, TORVOROLoc.Get ("moneyui_claimed_reward"), 1300, ()=>{
			cUi.onHide();
		});

	}
}

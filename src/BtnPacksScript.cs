/*
 * Offers a coin pack bought with diamonds. The coin amount grows with the player's level, the same
 * way as the free daily pack, and the diamond price comes from config "moneyPacksCosts". A
 * successful diamond spend credits the coins, saves, redraws, notifies the parent and shows a
 * toast.
 */
using System;
using UnityEngine;



public class BtnPacksScript : TORVOROButtonBaseScript
{
	
	
	public GameObject icoValue;
	
	public UILabel lPrice;
	public UILabel lToAdd;
	public RapidButton btnClaim;
	
	public UILabel btnTextLabel;

	public int moneyID = -1;


	public override void onAwake()
	{
	}

	/// <summary>
	/// Base coins compounded once per user level, capped at 12 rounds: base 200 with multiplier 0.5
	/// at level 1 gives 300.
	/// </summary>
	private long getMoney ()
	{
		float multiplier = TORVORO.data().getFArrayValue ("moneyPacksLevelMultiplying", moneyID, 0f);

		long outValue = TORVORO.data().getIArrayValue("moneyPacks", moneyID, 0);
		int levelOfUser = GC.game ().getUserLevel();
		for(int i = 0; i < levelOfUser; i++)
		{
			outValue += (long)(outValue * multiplier);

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
		lPrice.text = "" + TORVORO.data().getIArrayValue("moneyPacksCosts",moneyID,0);
		btnTextLabel.text = TORVOROLoc.Get ("moneyui_btn_claim");

		icoValue.SetActive(true);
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
		// The result callback is empty. Only the returned flag decides whether the coins are
		// granted, and a false return aborts before any coins change.
		if(false == GUtils.tryToBuyForDiamonds(TORVORO.data().getIArrayValue("moneyPacksCosts",moneyID,0),delegate(bool success) {
			
		}))
		{
			return;
		}

		long coins = getMoney ();

		GUtils.changeValueFor(GameIds.Ico_Coins,coins);
		GC.get().saveConfig();

		initButton();

		notifyParentWithId (-1);
		CongratsUI cUi = CongratsUI.create();
		cUi.showToast (GlobalSprites.factory ().getMoney (), "" + coins, TORVOROLoc.Get ("moneyui_claimed_reward"), 1300, ()=>{
			cUi.onHide();
		});

	}
}

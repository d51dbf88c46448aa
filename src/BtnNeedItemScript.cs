/*
 * Shows one cost line of the current world part's base build: the icon of the needed currency or
 * mineral, the amount, and whether the player has enough. initButton picks the cost entry
 * baseBuildCost[btnID] and its icon, then calls refresh. refresh compares holdings against the
 * need and toggles the isEnought marker, which isEnoughItems reads back. Entries with zero need,
 * or with an unknown type, hide the whole button.
 */
using System;
using UnityEngine;



public class BtnNeedItemScript : TORVOROButtonBaseScript
{

	public GameObject isEnought;
	private TypeValueData typeValueData;

	public UI2DSprite icoSprite;

	public UILabel lValue;

	protected override void initButton()
	{
		WorldData worldPart = GameData.getWorldPartFor (PlayerController.world ().worldPart);

		// Without world data the cost entry is never set, so refresh must not run on this button.
		if (worldPart == null || worldPart.baseBuildCost == null) {
			return;
		}

		typeValueData = worldPart.baseBuildCost [btnID];


		if (typeValueData.type == GameIds.Ico_Diamonds) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getDiamond();
		}
		else if (typeValueData.type == GameIds.Ico_Coins) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMoney();
		}
		else if (typeValueData.type == GameIds.Ico_Wood) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getWood();
		}
		else if (typeValueData.type == GameIds.Ico_Pills) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getPills();
		} 
		else if((int)typeValueData.type >= 0 && (int)typeValueData.type <= 30) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral((int) typeValueData.type);
		}

		refresh ();
	}

	/// <summary>
	/// Reads the marker set by refresh, so the answer is only current after a refresh.
	/// </summary>
	public bool isEnoughItems () {
		return isEnought.activeSelf;
	}

	/// <summary>
	/// For each currency, covered costs show only the need, and short costs show "have/need". With
	/// 120 coins against 500 the label reads 120/500, formatted by formatMoney.
	/// </summary>
	public override void refresh()
	{
		long needValue = typeValueData.needValue;

		if (typeValueData.type == GameIds.Ico_Diamonds) {
			if (GUtils.isAwailableForPlayerDiamonds (needValue)) {
				isEnought.SetActive (true);
				lValue.text = "" + GUtils.formatMoney (needValue);
			} else {
				isEnought.SetActive (false);

				lValue.text = "" + GUtils.formatMoney (GC.game ().diamonds) + "/" + GUtils.formatMoney (needValue);
			}
		} else if (typeValueData.type == GameIds.Ico_Coins) {
			if (GUtils.isAwailableForPlayerMoney (needValue)) {
				isEnought.SetActive (true);
				lValue.text = "" + GUtils.formatMoney (needValue);
			} else {
				isEnought.SetActive (false);

				lValue.text = "" + GUtils.formatMoney (GC.game ().money) + "/" + GUtils.formatMoney (needValue);
			}
		} else if (typeValueData.type == GameIds.Ico_Wood) {
			if (GUtils.isAwailableForPlayerWood (needValue)) {
				isEnought.SetActive (true);
				lValue.text = "" + GUtils.formatMoney (needValue);
			} else {
				isEnought.SetActive (false);

				lValue.text = "" + GUtils.formatMoney (GC.game ().wood) + "/" + GUtils.formatMoney (needValue);
			}
		} else if (typeValueData.type == GameIds.Ico_Pills) {
			if (GUtils.isAwailableForPlayerPills (needValue)) {
				isEnought.SetActive (true);
				lValue.text = "" + GUtils.formatMoney (needValue);
			} else {
				isEnought.SetActive (false);

				lValue.text = "" + GUtils.formatMoney (GC.game ().pills) + "/" + GUtils.formatMoney (needValue);
			}
		} 
		else if((int)typeValueData.type >= 0 && (int)typeValueData.type <= 30) {
			// Minerals are checked against the backpack count instead of a GUtils availability
			// check.
			int valueOfMineral = PlayerController.get ().getMineralCountFor ((int) typeValueData.type);
			if (valueOfMineral >= needValue) {
				isEnought.SetActive (true);
				lValue.text = "" + GUtils.formatMoney (needValue);
			} else {
				isEnought.SetActive (false);
				lValue.text = "" + GUtils.formatMoney (valueOfMineral) + "/" + GUtils.formatMoney (needValue);
			}
		}
		else {
			TORVOROBaseAbstract.w ("Item doesn't exist - disable");
			gameObject.SetActive (false);
			return;
		}


		// The zero-need check runs after the branches above, so the marker is already set when the
		// button is hidden.
		if(needValue == 0) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);	
		}
		
	}
}

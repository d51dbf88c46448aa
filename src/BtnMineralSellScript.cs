/*
 * Shows how many of one mineral the player holds and their total value in the current world; for
 * example, 5 units worth 12 each read "x 5" and "= 60".
 */
using UnityEngine;

public class BtnMineralSellScript : TORVOROButtonBaseScript 
{
	public UILabel lCount;
	public UILabel lPrice;
	public UI2DSprite icoMineral;

	public MineralType mineralID;

	protected override void initButton()
	{
		long mineralCount = PlayerController.get().getMineralCountFor((byte)mineralID);

		lCount.text = "x " + mineralCount;

		lPrice.text = "= " +(ulong)mineralCount * GUtils.getMineralValueFor((byte)mineralID, PlayerController.world().world);


		if (FactoryWorldEarthSprite.factory() != null)
		{
			icoMineral.sprite2D = FactoryWorldEarthSprite.factory().getMineral((byte)mineralID);
		}
	}
}

/*
 * Shows one mineral stack in the backpack: its name, icon, count and total coin value. initButton
 * sets the static parts and then calls refresh, which recomputes the count and value from the
 * player each time.
 */
using UnityEngine;

public class BtnBackpackMineral : TORVOROButtonBaseScript
{

	public UILabel tvName;
	public UI2DSprite icoSprite;
	public UILabel tvCount;

	public IcoValueScript icoValueScript;

	protected override void initButton()
	{
		tvName.text = TextsUtils.getMineralName(btnID,PlayerController.world().world);
		// The icon is skipped when the world sprite factory is absent, leaving the old sprite.
		if (FactoryWorldEarthSprite.factory () != null) {
			icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral(btnID);
		}

		icoValueScript.initAs (GameIds.Ico_Coins, 0);

		refresh ();
	}

	public override void refresh()
	{
		if (PlayerController.get() == null) {
			return;
		}

		int count = PlayerController.get ().getMineralCountFor (btnID);
		tvCount.text = "" + count;

		// Value is count times per-unit price, widened to ulong: 3 pieces at 50 coins show 150.
		icoValueScript.refreshAs ((ulong)count * GUtils.getMineralValueFor (btnID, PlayerController.world ().world));
	}

	public int getMineralIDForButton()
	{
		return btnID;
	}
		
	/// <summary>
	/// Plays the throw sound and asks the parent (code 1) to drop the mineral. It then refreshes,
	/// so the label shows whatever count remains after the parent acts.
	/// </summary>
	public void onRemoveItemIn() {
		FactorySound.factory().playThrowMineral ();
		notifyParentWithId (1);
		refresh ();
	}

	public override void onShowTooltip()
	{
		MineralsTooltip.showMineralTooltip((MineralType)(byte)btnID);
	}
}

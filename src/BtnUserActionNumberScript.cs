/*
 * Shows an action item's icon and how many of it the player owns, with the same count written by
 * initButton and refresh, and a tooltip built from the action's text.
 */
using UnityEngine;

public class BtnUserActionNumberScript : TORVOROButtonBaseScript 
{
	public UILabel lCount;
	public UI2DSprite icoMineral;

	protected override void initButton()
	{
		icoMineral.sprite2D = GlobalSprites.factory().getActionItem(btnID);

		lCount.text = "" + PlayerController.get().getActionNumberForId((GameIds)btnID);
	}

	public override void refresh()
	{
		lCount.text = "" + PlayerController.get().getActionNumberForId((GameIds)btnID);
	}


	public override void onShowTooltip()
	{
		TORVOROToolTipInterface toolTip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
		toolTip.onShowAsTooltipStatic(TextsUtils.showActionTooltipText((GameIds)btnID));
	}
}

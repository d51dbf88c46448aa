/*
 * Popup announcing a newly unlocked action. createActionPanel makes a panel that is destroyed on
 * hide. showAsUnlockNewAction fills in the name, description and sprite for the action id, shows
 * the panel, and returns it for chaining.
 */
using UnityEngine;

public class UnlockedNewItemPanelUI : NewLevelPanelUI
{
	public UILabel lActionDesc;
	public UILabel lActionName;
	public UI2DSprite actionSprite;

	public static UnlockedNewItemPanelUI createActionPanel()
	{
		UnlockedNewItemPanelUI panel = TORVOROGuiPanelInterface.create<UnlockedNewItemPanelUI>("Panels/UnlockedNewItemPanelUI", "UnlockedNewItemPanelUI");
		panel.destroyOnHide = true;
		return panel;
	}

	public UnlockedNewItemPanelUI showAsUnlockNewAction(int actionID)
	{
		lActionName.text = "" + TextsUtils.getActionName(actionID);
		lActionDesc.text = "" + TextsUtils.getActionDesc(actionID);
		actionSprite.sprite2D = GlobalSprites.factory().getActionItem(actionID);

		this.onShow();
		this.showPopup();
		return this;
	}
}

/*
 * Pause panel that checks the internet connection on each show. Its buttons go to the city through
 * the boss-mode check, open settings, buy ad removal, or close the panel.
 */
using UnityEngine;

public class PauseGUI : TORVOROGuiPanelInterface
{
	public static PauseGUI create()
	{
		return TORVOROGuiPanelInterface.create<PauseGUI>("Panels/Game/PauseUI", "PauseUI");
	}

	public override void onShowUpdate()
	{
		TORVORO.checkInternetConnection();
	}

	public void onClickedMainMenu()
	{
		GC.get().checkIfItIsBossMode(() =>
		{
			GC.get().onLoadScene(RSceneIds.CITY, true);
		});
	}

	public void onClickedSettings()
	{
		// Without a UI controller, a standalone settings panel is made and this panel hides.
		// Otherwise the controller's settings panel is used and destroyed on hide. In both cases
		// closing it shows the pause panel again.
		if (UIController.getUI() == null)
		{
			SettingsGUI sGUI = SettingsGUI.create();
			if (sGUI != null)
			{
				sGUI.onShow();
				sGUI.openTab(0);
				this.onHide();
				sGUI.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
				{
					onShow();
				});
				return;
			}
		}

		TORVOROGuiPanelInterface panel = UIController.getUI().openSettings();
		panel.destroyOnHide = true;
		panel.setDelegate((int dialogId, TORVORODialogButtonType dialog) =>
		{
			onShow();
		});
	}

	public void onClickedRemoveAds()
	{
		GC.get().onPurchaseItem(GameData.skiRemoveAds, (bool success) =>
		{
			onShow();
		});
	}

	public void onClickedContinue()
	{
		this.onClickClose();
	}
}

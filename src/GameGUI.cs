/*
 * In-game HUD. onAwake resets the boss life bar, arrows, animations and shop buttons, and records
 * whether this is a boss world. Update runs every frame: it hides the arrows while time scale is
 * near zero, regenerates life every 10 s, tracks boss mode, and every 5 s checks whether the world
 * can be finished so the finish panel opens once. Click handlers pause the game and open a dialog
 * whose delegate resumes it. Some handlers show ads first and pause again inside the ad callback.
 */
using UnityEngine;

public class GameGUI : TORVOROGuiPanelInterface
{
	public GameObject tutorialBackpack;
	public GameObject tutorialNavigation;

	public ShopButtonsScript shopButtonsScript;
	public InGameAnimControllerScript inGameAnimations;
	public DiggerInputManager mobileArrows;
	public BossLifeScript bossLifeScript;

	/** Objects to disable. Boss mode is on */
	public GameObject[] objectToDisableInBossMode;

	private float timeToRegenerate = 10f;
	private float timeToUpdate = 5f;
	private bool isBossMap = false;

	private Player savedPlayer = null;

	public static GameGUI create()
	{
		return TORVOROGuiPanelInterface.create<GameGUI>("Panels/Game/GameUI", "GameUI");
	}

	private void updateObjectForBossMode (bool areEnabled)
	{
		for (int i = 0; i < objectToDisableInBossMode.Length; i++) {
			if (objectToDisableInBossMode[i].activeSelf != areEnabled) {
				objectToDisableInBossMode[i].SetActive(areEnabled);
			}
		}
	}

	public override void onAwake(TORVOROData data)
	{
		bossLifeScript.updateBossLife();
		bossLifeScript.hideBossLife();
		mobileArrows.setVisibility(false);
		
		inGameAnimations.reset();
		shopButtonsScript.hide();
		isBossMap = PlayerController.world().isBossWorld();
	}

	public override void onShowUpdate() {
		savedPlayer = InGameController.getPlayer();

		shopButtonsScript.hide();
		PlayerController.get().callUpdateBuildBasesGoal();
	}

	void Update()
	{
		// A time scale below 0.1 counts as paused: the arrows are hidden, and no timer counts
		// down.
		if (Time.timeScale < 0.1f) {
			mobileArrows.setVisibility(false);
			return;
		}
		if (!mobileArrows.areActive()) {
			mobileArrows.setVisibility(true);
		}
		timeToRegenerate -= Time.deltaTime;
		// The timer counts down by frame time and resets to exactly 10, so any overshoot past zero
		// is dropped.
		if (timeToRegenerate <= 0) {
			InGameController.getPlayer().regenerateUserLifeIfCan();
			timeToRegenerate = 10f;
		}
		if (isBossMap) {
			if (BossCageController.isBossMode()) {
				// Update only ever switches the boss life bar on; hiding it happens in onAwake.
				bossLifeScript.gameObject.SetActive(true);
			}
			bossLifeScript.updateBossLife();
			// These objects are disabled while boss mode is active and enabled otherwise.
			// updateObjectForBossMode calls SetActive only when the state differs.
			updateObjectForBossMode(!BossCageController.isBossMode());
		}

		// Once the flag is set, here or by FinishWorldGUI, the finish check stops for good.
		if (PlayerController.world().finishWorldPanelWasShown) {
			return;
		}

		timeToUpdate -= Time.deltaTime;
		if (timeToUpdate <= 0) {
			timeToUpdate = 5f;
			if (PlayerController.get().canFinishWorld()) {
				// The flag is set before opening the panel so the check cannot open it twice.
				PlayerController.world().finishWorldPanelWasShown = true;
				UIController.getUI().openFinish();
			}
		}
	}

	public void onClickedBaseShopEnter ()
	{
		FactorySound.factory ().playEnterShop();
		InGameController.getGameWorld().baseContrl.goInsideBase();
	}
	
	public void onClickedBaseBuild ()
	{
		InGameController.getGameWorld().baseContrl.goBuildBase();
	}

	public void onClickedTeleport ()
	{
		UIController.getUI().pauseGame();
		TeleportGUI.create(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		}).onShow();
	}
	
	public void onClickedPause ()
	{
		UIController.getUI().pauseGame();
		UIController.getUI().openPause().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		});
	}
	
	public void onClickedBackpack ()
	{
		UIController.getUI().pauseGame();
		// The backpack opens only from the ad callback, on tab 0, and pauseGame is called again
		// there before opening. Closing it resumes the game.
		GC.get().showGameAds(delegate() {
			UIController.getUI().pauseGame();
			UIController.getUI().openBackpack().openTab(0).setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
				UIController.getUI().resumeGame();
			});
		});
	}
	
	public void onClickedUserPanel()
	{
		UIController.getUI().pauseGame();
		GC.get().showGameAds(delegate() {
			UIController.getUI().pauseGame();
			UIController.getUI().openUserPanel().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
				UIController.getUI().resumeGame();
			});
		});
	}
	
	public void onClickedDiamonds()
	{
		UIController.getUI().pauseGame();
		UIController.getUI().openDiamonds().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		});
	}
	
	public void onClickedMoney()
	{
		UIController.getUI().pauseGame();
		UIController.getUI().openCoins().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		});
	}
	
	public void onClickedPills()
	{
		UIController.getUI().pauseGame();
		UIController.getUI().openPills().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		});
	}
	
	public void onClickedLifeFuel()
	{
		UIController.getUI().pauseGame();
		RepairRefuelDialog.showDialog().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
			UIController.getUI().resumeGame();
		});
	}
	
	public void onClickedMap()
	{
		UIController.getUI().pauseGame();
		GC.get().showGameAds(delegate() {
			UIController.getUI().pauseGame();
			GC.get().checkIfItIsBossMode(delegate() {
				// The map scene loads only inside the callback passed to checkIfItIsBossMode.
				GC.get().onLoadScene(3, true);
			});
		});
	}
	
	public void onClickedNavigation()
	{
		UIController.getUI().pauseGame();
		GC.get().showGameAds(delegate() {
			UIController.getUI().pauseGame();
			UIController.getUI().openNavigation().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
				UIController.getUI().resumeGame();
			});
		});
	}
}

/*
 * End-of-world panel. onShowUpdate marks the level as passed, saves the config, builds one hidden
 * stats cell per goal, hides and resets both buttons, and stops the confetti. It also sets
 * finishWorldPanelWasShown, which makes GameGUI stop checking for the finish. OnEnable plays the
 * intro animation and starts a staged reveal: after 100, confetti and the win sound play, goals
 * appear one every 500, and 500 after the last goal both buttons fade in. The buttons either load
 * the city for a new map or resume the game.
 */
using UnityEngine;

public class FinishWorldGUI : TORVOROGridGuiPanelInterface
{
	public RapidShowScript btnLeft;
	public RapidShowScript btnRight;
	public RapidStartStopParticleScript particleConfeti;
	
	public static FinishWorldGUI create()
	{
		return TORVOROGuiPanelInterface.create<FinishWorldGUI>("Panels/Game/FinishWorldUI", "FinishWorldUI");
	}

	public override void onShowUpdate()
	{
		WorldData worldData = GUtils.getWorldDataFor(PlayerController.world().worldPart);
		GC.game().setLevelAsPassed(worldData.ID);
		GC.get().saveConfig();

		int numberOfGoals = worldData.availableGoals.Length;
		createGridWith(numberOfGoals, false);
		updateGridToCount(numberOfGoals);
		updateGrid();
		updateCounters();

		btnLeft.gameObject.SetActive(false);
		btnLeft.reset();

		btnRight.gameObject.SetActive(false);
		btnRight.reset();
		PlayerController.world().finishWorldPanelWasShown = true;

		particleConfeti.stopParticles();
	}

	private void OnEnable()
	{
		playAnimation(inAnimationName);
		
		WorldData worldData = GUtils.getWorldDataFor(PlayerController.world().worldPart);
		int numberOfGoals = worldData.availableGoals.Length;
		startPlayingAnimations (numberOfGoals);
	}

	private void startPlayingAnimations (int numberOfGoals)
	{
		for (int i = 0; i < numberOfGoals; i++) {
			GameObject child = getObjectAt(i);
			// Every goal cell is hidden first so the reveal starts from empty.
			if (child != null) {
				child.SetActive(false);
			}
		}
		updateGrid ();
		
		TORVOROThread.onPostStart(this, 100, delegate() {
			particleConfeti.playParticles(null);
			FactorySound.factory().playWinGame();

			for (int i = 0; i < numberOfGoals; i++) {
				// The loop index is copied so each delayed callback shows its own goal; with 3
				// goals the delays are 0, 500 and 1000.
				int idxOfChild = i;
				TORVOROThread.onPostStart(this, idxOfChild * 500, delegate() {
					GameObject child = getObjectAt(idxOfChild);
					if (child != null) {
						child.SetActive(true);
						ItemStatsScript script = child.GetComponent<ItemStatsScript>();
						script.showButton();
					}
					// Only the last goal's callback schedules the buttons, so with 3 goals they
					// appear at 1000 plus 500.
					if (idxOfChild == numberOfGoals - 1) {
						TORVOROThread.onPostStart(this, 500, delegate() {
							btnLeft.gameObject.SetActive(true);
							btnRight.gameObject.SetActive(true);
							btnLeft.playFadeIn(null);
							btnRight.playFadeIn(null);
						});
					}
				});
			}
		});
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		ItemStatsScript script = newButton.GetComponent<ItemStatsScript>();
		script.initAs(position, this);
		// Cells start hidden, and the staged reveal shows them.
		script.gameObject.SetActive(false);
	}
	
	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		ItemStatsScript script = updateButton.GetComponent<ItemStatsScript>();
		script.refresh();
	}
	
	public void onClickedGoToNewWorld()
	{
		GC.get().needToOpenInCity = ToOpenInCityIds.FINISHED_WORLD_NEW_MAP;
		GC.get().onLoadScene(RSceneIds.CITY, true);
	}

	public void onClickedResumeThisWorld()
	{
		UIController.getUI().resumeGame();
	}

	public override void onHide()
	{
		// The confetti is stopped before the base class hides the panel.
		particleConfeti.stopParticles();
		base.onHide();
	}
}

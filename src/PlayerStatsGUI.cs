/*
 * Stats panel for the current world part. It shows one goal button per available goal, a
 * finished/total label, a finish-world button enabled only when the player can finish, and the
 * digger level. The goal count is read once in onAwake, and each show rebuilds the grid to that
 * count.
 */
using UnityEngine;

public class PlayerStatsGUI : TORVOROGridGuiPanelInterface
{
	public LevelPanelScript lvlPanelScript;
	public DiggerButton btnFinishWorld;
	public UILabel lFinishedGoalsAllGoals;

	private WorldData activeWorldData;
	private int availableGoals;

	public override void onAwake(TORVOROData data)
	{
		activeWorldData = GUtils.getWorldDataFor(PlayerController.world().worldPart);
		availableGoals = activeWorldData.availableGoals.Length;
		createGridWith(availableGoals);
	}

	public override void onShowUpdate()
	{
		createGridWith(availableGoals);
		updateGridToCount(availableGoals);

		if (PlayerController.get().canFinishWorld())
		{
			btnFinishWorld.enableBtn();
		}
		else
		{
			btnFinishWorld.disableBtn();
		}
		int countFinished = PlayerController.get().alreadyFinishedGoalsNumber();
		int countAll = activeWorldData.availableGoals.Length;
		// For example, 3 finished goals of 7 gives "3 / 7".
		lFinishedGoalsAllGoals.text = "" + countFinished + " / " + countAll;
		refreshDiggerCostAndLevels();
	}

	private void refreshDiggerCostAndLevels()
	{
		if (PlayerController.world() == null)
			return;
		lvlPanelScript.showLevel(PlayerController.world().diggerSettingsId);
		updateCounters();
	}

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		// Slots beyond the goal count are hidden, so a larger grid shows only real goals.
		if (position >= availableGoals)
		{
			newButton.SetActive(false);
			return;
		}
		BtnWorldGoalCurrentValueScript btnWorldGoalScript = newButton.GetComponent<BtnWorldGoalCurrentValueScript>();
		newButton.SetActive(true);
		btnWorldGoalScript.initAs(position, null);
	}

	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		if (position >= availableGoals)
		{
			updateButton.SetActive(false);
			return;
		}
		BtnWorldGoalCurrentValueScript btnWorldGoalScript = updateButton.GetComponent<BtnWorldGoalCurrentValueScript>();
		updateButton.SetActive(true);
		btnWorldGoalScript.refresh();
	}

	public void onClickedNewWorlds()
	{
		UIController.getUI().openFinish();
	}

	public void onClickedOpenDiggerDetails()
	{
		// Going to the city passes through the boss-mode check and asks the city to open the
		// active player card.
		GC.get().checkIfItIsBossMode(() =>
		{
			GC.get().needToOpenInCity = ToOpenInCityIds.ACTIVE_PLAYER_CARD;
			GC.get().onLoadScene(RSceneIds.CITY, true);
		});
	}

	public void onShowDiggerTooltip()
	{
		PlayerTooltip.showPlayerTooltip(PlayerController.world().diggerSettingsId, false);
	}
}

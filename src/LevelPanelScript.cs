/*
 * Fills a panel for one digger with its level, its upgrades as current over maximum, its name, a
 * row of stars and its picture. Optional fields left null are skipped. The picture comes from the
 * sprite factory in the city scene and from the player UI loader elsewhere.
 */
using UnityEngine;

public class LevelPanelScript : MonoBehaviour {

	private int showingDiggerID = 0;
	public UI2DSprite diggerIco;
	public UILabel lDiggerName;

	public IcoValueScript levelIco;
	public IcoValueScript updatesIco;

	public UIGrid startGrid;

	public void showLevel(int diggID)
	{
		showingDiggerID = diggID;
		PlayerDiggerSettings digger = GC.digger (diggID);
		
		int level = digger.getCurrentLevel();
		
		if (levelIco != null)
		{
			// Levels are stored from zero, so level 0 is shown as 1.
			levelIco.initAsText(GameIds.Ico_Digger, TORVOROLoc.Get("global_lvl") + " " + (level+1));
		}
		
		if (updatesIco != null)
		{
			updatesIco.initAsText(GameIds.Ico_Upgrades, "" + digger.getCurrentUpgrades() + "/" + digger.getCurrentMaxUpgrades());
		}

		if (lDiggerName != null)
		{
			lDiggerName.text = TextsUtils.getDiggerName (showingDiggerID);
		}

		DiggerData diggerData = GC.diggerData (diggID);
		showStars (diggerData.getStars ());

		if (diggerIco == null)
		{
			return;
		}

		int currentSceneIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;

		if (currentSceneIndex == RSceneIds.CITY)
		{
			diggerIco.sprite2D = FactorySprite.factory ().getDigger (showingDiggerID);
		}
		else
		{
			diggerIco.sprite2D = PlayerUILoader.loadPlayerSprite (showingDiggerID);
		}
	}

	private void showStars(int number)
	{
		if (startGrid == null) {
			return;
		}

		startGrid.hideInactive = false;

		// Activates the first number children and deactivates the rest; for example, 5 children
		// and 3 stars show three. The loop stops at the first missing child.
		for (int i = 0, j = startGrid.GetChildList().Count; i < j; i++)
		{
			if (startGrid.GetChild(i) == null)
			{
				break;
			}

			if (i < number)
			{
				startGrid.GetChild(i).gameObject.SetActive(true);
			}else
			{
				startGrid.GetChild(i).gameObject.SetActive(false);
			}
		}

		// hideInactive stays off while toggling and is restored before the forced reposition, so
		// the grid lays out only the shown stars.
		startGrid.hideInactive = true;

		startGrid.enabled = true;
		startGrid.repositionNow = true;
	}

	public void onShowDiggerTooltip()
	{
		PlayerTooltip.showPlayerTooltip (showingDiggerID, false);
	}
}

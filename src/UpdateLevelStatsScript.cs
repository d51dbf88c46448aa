/*
 * Shows one upgrade's levels for a digger: a grid of level icons, the upgrade's picture, the
 * current level's text and, below the top level, the next level's text. The grid is built with one
 * icon fewer than the upgrade's maximum level. The update pass hides positions beyond that and
 * marks icons as reached or disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateLevelStatsScript : MonoBehaviour {

	public UIGrid gridLvl;
	public IcoOneLvlScript oneItem;
	
	public ShowPlayerLevel icoSprite;
	public UILabel lCurrent;

	public UILabel lStaticNext;
	public UILabel lNext;
	
	private List<GameObject> lvlList = new List<GameObject>();

	public void showLevel(GameIds type, int currentLevel, int diggerID)
	{
		int diggerCurrentLevel = GC.digger(diggerID).getCurrentLevel();
		// The cap comes from a data array indexed by the digger's own level.
		int maxLVL = TORVORO.data().getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel",diggerCurrentLevel,99);
		// For example, a maximum of 10 gives 9 icons, at positions 0 to 8.
		int maxAvailableLVL = GC.digger(diggerID).getMaxLevelFor(type) - 1;

		TORVOROGridGuiPanelInterface.createGridWith (gridLvl, oneItem.gameObject, ref lvlList, maxAvailableLVL, true, delegate(GameObject newButton, int position) {
			IcoOneLvlScript script = newButton.GetComponent<IcoOneLvlScript>();
			script.initAs(position);
			return;
		});
		
		TORVOROGridGuiPanelInterface.updateGrid (gridLvl, ref lvlList, delegate(GameObject updateButton, int position) {
			
			IcoOneLvlScript script = updateButton.GetComponent<IcoOneLvlScript>();
			if (position >= maxAvailableLVL)
			{
				script.gameObject.SetActive(false);
				return;
			}else{
				script.gameObject.SetActive(true);
			}

			// Icons below currentLevel are selected as reached; icons at or above maxLVL are shown
			// disabled.
			if (position < currentLevel)
			{
				script.refreshAndSelect(true);				
			}else
			{
				script.refreshAndSelect(false);
			}

			// For example, with currentLevel 3 and maxLVL 5, positions 0 to 2 are selected, 3 and
			// 4 are unselected but enabled, and 5 and up are disabled.
			if (position < maxLVL)
			{
				script.setAsDisabled(false);
			}else{
				script.setAsDisabled(true);
			}
		});
		
		if (icoSprite != null)
		{
			icoSprite.initAs(type);
		}		

		lCurrent.text = TextsUtils.showUpdateDependsOn(type, (currentLevel), diggerID);


		bool isMax = GC.digger(diggerID).isMaxUpgradeLevelFor(type);

		// At the top level the next-level row and its caption are hidden; otherwise they describe
		// level currentLevel + 1.
		if (isMax)
		{
			lNext.gameObject.transform.parent.gameObject.SetActive(false);
			lStaticNext.gameObject.SetActive(false);
		}else{
			lNext.gameObject.transform.parent.gameObject.SetActive(true);
			lStaticNext.gameObject.SetActive(true);
			
			lNext.text = TextsUtils.showUpdateDependsOn(type, (currentLevel + 1), diggerID);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a level caption and a grid of levelNumbers level icons, ten by default, selecting those
/// below the current level id.
/// </summary>
public class LevelsGridScript : MonoBehaviour {

	public UIGrid gridLvl;
	public GameObject oneItem;

	public UILabel lLevel;

	private List<GameObject> lvlList = new List<GameObject>();

	public void showLevel(int currentLvlId, int levelNumbers = 10)
	{
		if (gridLvl == null) {
			return;
		}

		// The caption is one-based; for example, id 3 reads level 4.
		lLevel.text = TORVOROLoc.Get ("global_lvl") + " " +  (currentLvlId + 1);
		
		TORVOROGridGuiPanelInterface.createGridWith (gridLvl, oneItem, ref lvlList, levelNumbers, false, delegate(GameObject newButton, int position) {
			IcoOneLvlScript script = newButton.GetComponent<IcoOneLvlScript>();
			script.initAs(position);
			newButton.SetActive(true)
				;
		});
		
		TORVOROGridGuiPanelInterface.updateGridToCount (gridLvl, ref lvlList, currentLvlId, delegate(GameObject updateButton, int position) {
			
			IcoOneLvlScript script = updateButton.GetComponent<IcoOneLvlScript>();
			// Positions below currentLvlId are selected, so id 3 selects positions 0 to 2.
			if (position < currentLvlId)
			{
				script.refreshAndSelect(true);				
			}else
			{
				script.refreshAndSelect(false);
			}
		});
	}
}

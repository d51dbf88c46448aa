/*
 * Row for one upgrade of the city's current digger, keyed by positionID. It shows the name, the
 * level and per-level progress icons. It marks the row full at the maximum level, or locked when
 * the digger cannot upgrade. A click only notifies the parent.
 */
using UnityEngine;

public class BtnUpgradeDiggerScript : TORVOROButtonBaseScript 
{
	public UILabel lName;
	public UILabel lLevel;
	public ShowPlayerLevel icoSprite;

	public GameObject btnDetails;

	public GameObject icoLocked;
	public GameObject icoFull;

	private UISprite backgroundSprite;

	public IcoOneLvlScript[] levelOne;

	public override void onAwake()
	{
	}

	protected override void initButton()
	{
		lName.text = TextsUtils.getUpgradeName(positionID);

		btnDetails.SetActive(true);
		icoFull.SetActive(false);
		icoLocked.SetActive(false);

		icoSprite.initAs((GameIds)positionID);

		refresh();
	}

	public override void refresh()
	{
		int diggId = GC.cityDigger().diggerID;

		// Stored levels start at zero, so a stored 0 is shown as level 1.
		int currLevel = GC.digger(diggId).getLevelFor((GameIds)positionID) + 1;

		lLevel.text = TORVOROLoc.Get ("global_lvl") + " " + currLevel;
		GUtils.showUserLevelsProgress(diggId, (GameIds)positionID, levelOne);

		if (GC.digger(diggId).isMaxUpgradeLevelFor((GameIds)positionID))
		{
			icoFull.SetActive(true);
			icoLocked.SetActive(false);
		}else{

			long cost = GC.digger(diggId).getCostForUpdate();
			cost = GUtils.getRecountedUpdatePrice(cost);

			if (!GC.digger(diggId).canUserUpgrade())
			{
				icoFull.SetActive(false);
				icoLocked.SetActive(true);
			}else{
				icoFull.SetActive(false);
				icoLocked.SetActive(false);
			}
		}

	}

	public override void onClickedButton()
	{
		notifyParentWithId(-1);
	}
}

using UnityEngine;

/// <summary>
/// Looks up a digger's current level for one upgrade and passes it to the level stats view.
/// </summary>
public class StatsUpdateScript : MonoBehaviour {

	public UpdateLevelStatsScript lvlOne;


	public void showForUpgradeWithId(int updateID, int diggerID)
	{
		int currentUpdateLevel = GC.digger(diggerID).getLevelFor((GameIds)updateID);
		lvlOne.showLevel((GameIds)updateID, currentUpdateLevel, diggerID);
	}

}

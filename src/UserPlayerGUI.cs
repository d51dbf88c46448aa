/*
 * Fills a player profile dialog each time it is shown: username, ID, level, experience text and a
 * level progress bar. The ID falls back to the device identifier when the stored one is null or at
 * most one character long. create loads the prefab and sets it to be destroyed when hidden, so
 * each opening builds a fresh panel.
 */
using UnityEngine;

public class UserPlayerGUI : TORVOROGuiPanelInterface
{

	public UILabel lPlayerName;
	public UILabel lPlayerID;
	public UILabel lPlayerLevel;
	public UILabel lPlayerValueActualAndNeeded; 
	public UIProgressBar progressBarLevel;
	public UI2DSprite playerSprite;

    /// <summary>
    /// for creation
    /// </summary>
    /// <returns>The create.</returns>
    public static UserPlayerGUI create() {
		UserPlayerGUI panel = create<UserPlayerGUI>("Prefab/Dialogs/UserPlayerGUI", "UserPlayerGUI");
		panel.destroyOnHide = true;
		return panel;
	}

	public override void onShowUpdate()
	{
		lPlayerName.text = GC.get().getUsername();
		lPlayerID.text = "ID: " + GC.game().userID;

		// An ID that is null, empty or a single character is replaced by the device identifier.
		if (GC.game().userID == null || GC.game().userID.Length <= 1) {
			lPlayerID.text = "ID: " + SystemInfo.deviceUniqueIdentifier;
		}

		TORVOROBaseAbstract.d("ID: " + GC.game().userID);

		// The stored level counts from zero and is shown one higher, so level 0 reads "1".
		int actualLevel = GC.game().getUserLevel();
		//actual level
		lPlayerLevel.text = TORVOROLoc.Get("global_lvl") + ": " + (actualLevel + 1);
		//actual level Ixp/Nxp
		long neededExp = GC.game().getNeededExpForNextLevel();
		lPlayerValueActualAndNeeded.text = string.Empty + GC.game().userExp + " / " + neededExp;

		// Zero experience gives an empty bar without touching neededExp.
		if (GC.game().userExp == 0)
		{
			progressBarLevel.value = 0;
		}
		else
		{
			// The fill is the ratio of experience to needed experience; for example, 50 of 200
			// gives 0.25.
			progressBarLevel.value = (float)GC.game().userExp * (1 / (float)neededExp);
		}
	}
}

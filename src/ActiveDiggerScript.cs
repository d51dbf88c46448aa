using UnityEngine;

/// <summary>
/// The city's view of the active digger: its animated model, name and level.
/// </summary>
public class ActiveDiggerScript : MonoBehaviour
{
    public ClicablePlayerScript playerModel;
    public UILabel lName;
    public UILabel lLevel;

    /// <summary>
    /// The active digger is the one of the current run; with no run it is the digger picked in the
    /// city.
    /// </summary>
    public void refreshDigger()
    {
        int diggerID = GC.cityDigger().diggerID;
        if (PlayerController.world() != null)
        {
            diggerID = PlayerController.world().diggerSettingsId;
        }

        playerModel.loadPlayer(diggerID);
        lName.text = TextsUtils.getDiggerName(diggerID);
        lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.digger(diggerID).getCurrentLevel() + 1);
    }
}

/*
 * Shows one world button. btnID 0 appears unlocked with its count of passed missions, any higher
 * id shows the soon object, and the boss marker is always hidden.
 */
using UnityEngine;

public class BtnWorldScript : TORVOROButtonBaseScript {

	public UILabel lName;

    public GameObject objToUnlock;
    public GameObject objUnlocked;
    public GameObject objSoon;

    public GameObject killedBoss;

    public UILabel lRequirements;
    public UILabel lMissions;

    protected override void initButton()
    {
        lName.text = TORVOROLoc.Get("worldsui_world_" + btnID);
        // The requirement names the world before this one, so btnID 2 reads World 1.
        lRequirements.text = "Finish 5 missions in World " + (btnID - 1);

        refresh();
    }

    public override void refresh()
    {
        killedBoss.SetActive(false);
        if (btnID > 0)
        {
            objToUnlock.SetActive(false);
            objUnlocked.SetActive(false);
            objSoon.SetActive(true);
        }
        else if (btnID == 0)
        {
            objToUnlock.SetActive(false);
            objUnlocked.SetActive(true);
            objSoon.SetActive(false);
            lMissions.text = string.Empty + recheckWonMissions() + " / 11";
        }
    }

    private int recheckWonMissions()
    {
        // Each world owns a block of 20 level ids, so btnID 0 counts passed levels 0 to 19 and
        // btnID 1 counts levels 20 to 39.
        int start = btnID * 20;
        int end = start + 20;
        int won = 0;
        for (int i = start; i < end; i++)
        {
            if (GC.game().isLevelPassed(i))
            {
                won++;
            }
        }

        return won;
    }

    public void onClickedPlay()
    {
        notifyParentWithId();
    }
}

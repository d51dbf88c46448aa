/*
 * Shows the base building at index btnID of the current world's baseBuildings as either a user
 * base or a teleport. A built entry shows its name, an icon taken from the parent TeleportGUI, and
 * its coordinates. An unbuilt entry shows the locked object and has its UIButton disabled. refresh
 * simply reruns initButton, so the view follows the building after changes.
 */
using UnityEngine;

public class BtnTeleportScript : TORVOROButtonBaseScript {

    public GameObject lockedObj;
    public GameObject unlockedObj;
    public UI2DSprite icoSprite;
    public UILabel lName;
    public UILabel lPosition;

    #region implemented abstract members of TORVOROButtonBaseScript

    protected override void initButton ()
    {
        BuildData building = PlayerController.world().baseBuildings[btnID];
        if (building.isBuild)
        {
            lockedObj.SetActive(false);
            unlockedObj.SetActive(true);
            gameObject.GetComponent<UIButton>().enabled = true;
            if (!building.isTeleport)
            {
                lName.text = TORVOROLoc.Get("navigationui_user_base") + " " + btnID;
                icoSprite.sprite2D = ((TeleportGUI)parentUI).baseSprite;
            }
            else
            {
                lName.text = TORVOROLoc.Get("navigationui_teleport_title") + " " + btnID;
                icoSprite.sprite2D = ((TeleportGUI)parentUI).teleportSprite;
            }
            // Y is shown negated, so a stored baseTeleportY of -12 reads as 12.
            lPosition.text = "X: " + building.baseTeleportX + "\nY: " + building.baseTeleportY * -1;
        }
        else
        {
            gameObject.GetComponent<UIButton>().enabled = false;
            lockedObj.SetActive(true);
            unlockedObj.SetActive(false);
        }
    }

    public override void refresh ()
    {
        initButton();
    }

    public override void onClickedButton ()
    {
        notifyParentWithId();
    }
    #endregion
}

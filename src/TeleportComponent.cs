/*
 * Shows the teleport object. On each check, if the world cell at fieldY - 1 is empty, the teleport
 * collapses into MineralExplosion2.
 */
using System.Collections;

public class TeleportComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        mainParent.teleport.SetActive(true);
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY)
    {
        if (GameWorldHelper.isEmptyInWorld(fieldX, fieldY - 1) == true)
        {
            GameWorldHelper.updateWorld(MineralType.MineralExplosion2, fieldX, fieldY);
        }
    }
}

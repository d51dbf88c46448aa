/*
 * Wooden support tile. It shows the holder object, and the first check that finds the world cell
 * at fieldY - 1 empty turns the tile into MineralExplosion2.
 */
using System.Collections;

public class WoodenHolderComponent : BaseFieldComponent
{
    /// <summary>
    /// Cleared once the collapse is written, so later checks do not write it again; createAs sets
    /// it back to true.
    /// </summary>
    private bool isAvailable = true;

    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        mainParent.holder.SetActive(true);
        isAvailable = true;
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY)
    {
        if(isAvailable == false)
        {
            return;
        }

        if (GameWorldHelper.isEmptyInWorld(fieldX, fieldY - 1) == true)
        {
            isAvailable = false;
            GameWorldHelper.updateWorld(MineralType.MineralExplosion2, fieldX, fieldY);
        }
    }
}

/*
 * Gives a hard block its damaged ground sprite: index 5 for MineralHardToDestroy_AlmostDestroyed_1
 * and 7 for MineralHardToDestroy_AlmostDestroyed_2. The choice comes from the Field's own
 * fieldType, not the minType argument, and any other type leaves the sprite unchanged.
 */
using System.Collections;

public class HardFieldBrokenComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if (parentField.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1)
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(5);
        }
        else if (parentField.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2)
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(7);
        }
    }
}

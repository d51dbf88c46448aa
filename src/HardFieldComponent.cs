/*
 * Sets an intact hard block's ground sprite from the Field's fieldType: index 4 for
 * MineralHardToDestroy_1 and 6 for MineralHardToDestroy_2. Any other type leaves the sprite
 * untouched.
 */
using System.Collections;

public class HardFieldComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if (parentField.fieldType == MineralType.MineralHardToDestroy_1)
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(4);
        }
        else if (parentField.fieldType == MineralType.MineralHardToDestroy_2)
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(6);
        }
    }
}

/*
 * Gives an immortal tile its ground sprite: index 0 when the passed type is MineralImmortal_Base,
 * and index 8 for any other type.
 */
using System.Collections;

public class ImmortalBaseComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if(minType == MineralType.MineralImmortal_Base)
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(0);
        }
        else
        {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(8);
        }
    }
}

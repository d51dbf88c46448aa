using UnityEngine;

/// <summary>
/// Icon of one digger upgrade, shown next to its level pips.
/// </summary>
public class ShowPlayerLevel : MonoBehaviour
{
    public UI2DSprite icoSprite;

    public void initAs(GameIds upgradeId)
    {
        // The upgrade sprites live in the city factory; without it the generic upgrades icon is used.
        if (FactorySprite.factory() != null)
        {
            icoSprite.sprite2D = FactorySprite.factory().getUpgrade((int)upgradeId);
        }
        else
        {
            icoSprite.sprite2D = GlobalSprites.factory().getUpgrades();
        }
    }
}

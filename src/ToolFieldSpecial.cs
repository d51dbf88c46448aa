using UnityEngine;

/// <summary>
/// Overlay of one ToolField in the world preview. Same as MapFieldSpecial but without map-level
/// masking: the preview always shows the real content.
/// </summary>
public class ToolFieldSpecial : MonoBehaviour
{
    [HideInInspector]
    public ToolField parentField;

    public GameObject gas;
    public GameObject lawa;
    public GameObject water;
    public GameObject undestructiveBase;
    public GameObject death;
    public GameObject teleport;
    public GameObject holder;

    public SpriteRenderer mineralSprite;
    public SpriteRenderer mineSprite;
    public SpriteRenderer bombSprite;

    /// <summary>
    /// Shows the overlay for the type; false when a sprite is missing or the type has no overlay.
    /// </summary>
    public bool updateSpecialFieldForNewType(MineralType fieldType)
    {
        resetFieldSpecial();
        byte b = (byte)fieldType;

        if (b <= 30)
        {
            return showMineralSprite(FactoryWorldEarthSprite.factory().getMineral(b));
        }
        if (b >= 31 && b <= 45)
        {
            return showMineralSprite(FactoryWorldEarthSprite.factory().getTreasure(b - 31));
        }
        if (b >= 46 && b <= 51)
        {
            return showMineralSprite(FactoryWorldEarthSprite.factory().getSpecialTreasure(b - 46));
        }
        if (fieldType == MineralType.MineralWater_0)
        {
            water.SetActive(true);
            return true;
        }
        if (b >= 100 && b <= 101)
        {
            lawa.SetActive(true);
            return true;
        }
        if (b >= 102 && b <= 103)
        {
            gas.SetActive(true);
            return true;
        }
        if (fieldType == MineralType.MineralImmortal_Base || fieldType == MineralType.MineralImmortal2)
        {
            undestructiveBase.SetActive(true);
            return true;
        }
        if (fieldType == MineralType.MineralDeath)
        {
            parentField.updateGroundSprite(null);
            death.SetActive(true);
            return true;
        }
        if (fieldType == MineralType.MineralWoodHolder)
        {
            holder.SetActive(true);
            return true;
        }
        if (fieldType == MineralType.MineralStone_0)
        {
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            return true;
        }
        if (fieldType == MineralType.MineralMine_0 || fieldType == MineralType.MineralMine_1)
        {
            mineSprite.gameObject.SetActive(true);
            mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(fieldType == MineralType.MineralMine_0 ? 0 : 1);
            return true;
        }
        if (fieldType == MineralType.MineralExplosionStone_0 || fieldType == MineralType.MineralExplosionStone_1)
        {
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            bombSprite.gameObject.SetActive(true);
            bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(fieldType == MineralType.MineralExplosionStone_0 ? 2 : 3);
            return true;
        }
        return false;
    }

    private bool showMineralSprite(Sprite sprite)
    {
        mineralSprite.gameObject.SetActive(true);
        mineralSprite.sprite = sprite;
        return sprite != null;
    }

    public void resetFieldSpecial()
    {
        teleport.SetActive(false);
        death.SetActive(false);
        gas.SetActive(false);
        lawa.SetActive(false);
        water.SetActive(false);
        undestructiveBase.SetActive(false);
        holder.SetActive(false);

        mineSprite.gameObject.SetActive(false);
        mineralSprite.gameObject.SetActive(false);
        bombSprite.gameObject.SetActive(false);
    }
}

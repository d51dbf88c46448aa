/*
 * Picks, for one field type, which overlay object or sprite of a preview field to show, after
 * hiding all of them with resetFieldSpecial. Sprites come from FactoryWorldEarthSprite. Some types
 * also change the ground sprite of parentField, and resetFieldSpecial does not undo that. The
 * returned bool tells the caller whether anything was shown.
 */
using UnityEngine;

/// <summary>
/// Overlay of one ToolField in the world preview. Same as MapFieldSpecial but without map-level
/// masking: the preview always shows the real content.
/// </summary>
public class ToolFieldSpecial : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside. The death, stone and explosion-stone types call into it, so it must
    /// be set before those types are shown.
    /// </summary>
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
        // Hiding everything first leaves at most one overlay active per call, and the checks below
        // return on the first match.
        resetFieldSpecial();
        byte typeId = (byte)fieldType;

        // Types 0..30 index the mineral sprites directly by their id.
        if (typeId <= 30)
        {
            return showMineralSprite(FactoryWorldEarthSprite.factory().getMineral(typeId));
        }
        if (typeId >= (byte)MineralType.TreasureBullDog && typeId <= (byte)MineralType.TreasureAmphora)
        {
            // Treasure and special-treasure sprites are indexed from 0, so TreasureBullDog + 2
            // reads treasure 2.
            return showMineralSprite(FactoryWorldEarthSprite.factory().getTreasure(typeId - (byte)MineralType.TreasureBullDog));
        }
        if (typeId >= (byte)MineralType.Mineral_Special_Treasure_1 && typeId <= (byte)MineralType.Mineral_Special_Treasure_6)
        {
            return showMineralSprite(FactoryWorldEarthSprite.factory().getSpecialTreasure(typeId - (byte)MineralType.Mineral_Special_Treasure_1));
        }
        if (fieldType == MineralType.MineralWater_0)
        {
            water.SetActive(true);
            return true;
        }
        if (typeId >= (byte)MineralType.MineralLawa_0 && typeId <= (byte)MineralType.MineralLawa_1)
        {
            lawa.SetActive(true);
            return true;
        }
        if (typeId >= (byte)MineralType.MineralGas_0 && typeId <= (byte)MineralType.MineralGas_1)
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
            // Death clears the ground sprite by passing null.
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
            // Stone shows no overlay, only ground sprite 1 on the parent field.
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            return true;
        }
        if (fieldType == MineralType.MineralMine_0 || fieldType == MineralType.MineralMine_1)
        {
            mineSprite.gameObject.SetActive(true);
            // Mines 0 and 1 use special sprites 0 and 1. The explosion stones below use 2 and 3,
            // on top of ground sprite 1.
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
        // Any other type leaves everything hidden and reports false.
        return false;
    }

    private bool showMineralSprite(Sprite sprite)
    {
        // The mineral object is activated even for a null sprite; only the return value reports
        // that it is missing.
        mineralSprite.gameObject.SetActive(true);
        mineralSprite.sprite = sprite;
        return sprite != null;
    }

    public void resetFieldSpecial()
    {
        // teleport is hidden here, but no type in updateSpecialFieldForNewType shows it.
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

/*
 * Picks which special visuals a map field shows for its mineral type. updateSpecialFieldForNewType
 * first switches all of them off through resetFieldSpecial. Then at most one branch turns on an
 * object or sprite, or changes the parent field's ground sprite. The user's map level decides how
 * much is revealed, and lower levels get generic sprites instead of the real mineral, treasure or
 * obstacle. The result is false when a chosen sprite is null or the type matches no branch.
 */
using UnityEngine;

public class MapFieldSpecial : MonoBehaviour 
{

    //hide
    [HideInInspector]
    public MapField parentField;
    
    public GameObject gas;
    public GameObject lawa;
    public GameObject water;
    /// <summary>
    /// is used in TreasureChest scene 
    /// </summary>
    public GameObject undestructiveBase;

    public GameObject death;
    public GameObject teleport;
    /// <summary>
    /// holds special fields on
    /// </summary>
    public GameObject holder;

    // types of fields
    public SpriteRenderer mineralSprite;
    public SpriteRenderer mineSprite;
    public SpriteRenderer bombSprite;

    public bool updateSpecialFieldForNewType(MineralType fieldType)
    {
        resetFieldSpecial();
        // Read once per call; it gates every level-dependent branch below.
        int mapLvl = MapWorld.getUserMapLevel();
        
        //mineral
        if ( (byte)fieldType >= 0 &&  
            (byte) fieldType <= 30) {

            mineralSprite.gameObject.SetActive(true);
            if (mapLvl < 2) {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(0);
            } else {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getMineral((byte)fieldType);
            }
            if (mineralSprite.sprite == null) {
                return false;
            }
            return true;
        }
        
        //treasure
        if ( (byte)fieldType >= 31 &&  
            (byte) fieldType <= 45) {
            
            mineralSprite.gameObject.SetActive(true);
            if (mapLvl < 3) {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(1);
            } else {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getTreasure((byte)fieldType);
            }
            if (mineralSprite.sprite == null) {
                return false;
            }
            return true;
        }
        
        //water
        if (fieldType == MineralType.MineralWater_0) {
            // At map level 0, water, like the other obstacles, shows only generic sprite 2. From
            // level 1 the water object itself appears.
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            water.SetActive(true);
            return true;
        }
        
        //wulkan
        if ((byte) fieldType >= 100 && 
            (byte) fieldType <= 101) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            lawa.SetActive(true);
            return true;
        }
        
        //gas
        if ((byte) fieldType >= 102 && 
            (byte) fieldType <= 103) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            gas.SetActive(true);
            return true;
        }

        // Immortal bases and death fields are shown at every map level.
        if (fieldType == MineralType.MineralImmortal_Base || 
            fieldType == MineralType.MineralImmortal2) {
            undestructiveBase.SetActive(true);
            return true;
        }

        // death
        if (fieldType == MineralType.MineralDeath) {
            // Death fields clear the parent's ground sprite by passing null.
            parentField.updateGroundSprite(null);
            death.SetActive(true);
            return true;
        }
        
        // stone
        if (fieldType == MineralType.MineralStone_0) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            // Stone swaps the parent's ground for ground sprite 1. resetFieldSpecial does not
            // restore that ground sprite.
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            return true;
        }
        
        // mine 
        if (fieldType == MineralType.MineralMine_0) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            mineSprite.gameObject.SetActive(true);
            // Mine types 0 and 1 use special sprites 0 and 1 on the mine renderer.
            mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
            return true;
        }
        
        if (fieldType == MineralType.MineralMine_1) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            mineSprite.gameObject.SetActive(true);
            mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
            return true;
        }
        
        // explosion stone
        if (fieldType == MineralType.MineralExplosionStone_0) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            // Explosion stones get the stone ground plus a bomb overlay: special sprite 2 here and
            // special sprite 3 for type 1.
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            bombSprite.gameObject.SetActive(true);
            bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
            return true;
        }
        
        if (fieldType == MineralType.MineralExplosionStone_1) {
            if (setAsUnknownObstacle(mapLvl)) { return true;}
            parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            bombSprite.gameObject.SetActive(true);
            bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
            return true;    
        }
        
        // Any other type leaves the field fully reset and reports false.
        return false;
    }
    
    /// <summary>
    /// Returns true and shows generic sprite 2 only at map level 0, which hides what the obstacle
    /// really is. From level 1 the caller draws the real obstacle.
    /// </summary>
    private bool setAsUnknownObstacle(int mapLvl) {
        if (mapLvl >= 1) { return false; }
        mineralSprite.gameObject.SetActive(true);
        mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(2);
        return true;
    }

    /// <summary>
    /// The teleport and holder are switched off here but turned on by no branch above; MapField
    /// turns the teleport on.
    /// </summary>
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

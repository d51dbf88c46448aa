/*
 * Serves shared interface sprites from Inspector-filled arrays and single fields: goal items,
 * action items, navigation icons, animal icons, lock, unknown, puzzle and money collection.
 * Currency and stat icons come through the inherited getSprite, keyed by a GameIds value.
 * rewardTypesToGlobalSprites turns a reward type id into one of these sprites and sends any type
 * it does not list to getActionItem, which strips the 200 offset. Awake keeps the first instance
 * in a static field and marks it to survive scene loads.
 */
using UnityEngine;

public class GlobalSprites : TORVOROFactorySprites
{
    
    public Sprite[] goalItems;
    public Sprite[] gameItemActions;
    public Sprite[] navigationSprites;
    public Sprite[] animalIco;
    public Sprite   unknownSprite;
    public Sprite   lockSprite;
    public Sprite   onePuzzleItem;

    public Sprite   moneyCollection;


    protected override void onAwake() { }

    public Sprite getNavigation( int spritePos )
    {
        return checkAndReturn( navigationSprites, spritePos);
    }
    
    public Sprite getGoalItems( int id )
    {
        // Goal ids carry an offset of 100, so id 103 reads goalItems[3].
        return checkAndReturn( goalItems, id - 100 );
    }
    
    public Sprite getLock()
    {
        return lockSprite;
    }

    public Sprite getPuzzel()
    {
        return onePuzzleItem;
    }
    
    public Sprite getPuzzleAnimalIcoFor( PuzzleAnimalType animID)
    {
        // The enum's integer value is used directly as the position in animalIco.
        return checkAndReturn( animalIco, (int)animID);
    }
    
    public Sprite getDiamond()
    {
        return getSprite((int)GameIds.Ico_Diamonds);
    }

    public Sprite getMoney()
    {
        return getSprite((int)GameIds.Ico_Coins);
    }
    
    public Sprite getMoneyCollection()
    {
        return moneyCollection;
    }

    public Sprite getFuel()
    {
        return getSprite((int)GameIds.Ico_Fuel);
    }

    public Sprite getLevel()
    {
        return getSprite(40);
    }

    public Sprite getUnknown()
    {
        return unknownSprite;
    }

    public Sprite getUpgrades()
    {
        return getSprite((int)GameIds.Ico_Upgrades);
    }

    public Sprite getWood()
    {
        return getSprite((int)GameIds.Ico_Wood);
    }

    public Sprite getPills()
    {
        return getSprite((int)GameIds.Ico_Pills);
    }
    
    public Sprite getExp()
    {
        return getSprite((int)GameIds.Ico_Exp);
    }

    public Sprite getActionItem( int id)
    {
        if( id >= 200 )
        {
            // Navigation are and must be in a different Enum Group
            // Because they use only spec..
            // As a result I need to reduce the size by 200
            id -= 200;
        }

        // With the offset, ids 205 and 5 both read gameItemActions[5], while ids below 200 pass
        // through unchanged.
        return checkAndReturn( gameItemActions, id);
    }    
    
    /**
     * Used to get the sprite when we want to show the reward on map goal item
     */
    public Sprite rewardTypesToGlobalSprites(int rewType)
    {
        // Casting an int to GameIds never fails, so a value that matches no case lands in default
        // and is looked up as an action item.
        switch( (GameIds)rewType)
        {

            // Coins show the moneyCollection sprite, not the Ico_Coins icon that getMoney returns.
            case GameIds.Ico_Coins:
                return getMoneyCollection();
            
            case GameIds.Ico_Diamonds:
                return getDiamond();
            
            case GameIds.Ico_Pills:
                return getPills();
            
            case GameIds.Ico_Wood:
                return getWood();

            // Life has no named getter here, so its icon comes straight from getSprite.
            case GameIds.Ico_Life:
                return getSprite((int)GameIds.Ico_Life);
            
            case GameIds.Ico_Fuel:
                return getFuel();    
            
            case GameIds.Ico_Exp:
                return getExp();
            
            default:
                return getActionItem(rewType);
        }
    }

    public static new GlobalSprites factory()
    {
        // Casts the base-typed static, which stays null until Awake stores an instance.
        return (GlobalSprites)fac;
    }    
    
    protected static new TORVOROFactorySprites fac = null; 
    /// <summary>
    /// Unlike FactorySprite, this Awake ignores isDestroyable and always passes the kept instance
    /// to DontDestroyOnLoad before onAwake.
    /// </summary>
    void Awake()
    {
        if (fac == null)
        {            
            fac = this;
            TORVOROBaseAbstract.d("====== Creating " + GetType().Name + " instance =====");
        }
        else if (fac != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        onAwake();
    }

}

/*
 * Holds the earth world's sprites for minerals, specials, grounds, treasures and special
 * treasures, with each getter handing its array and position to the inherited checkAndReturn.
 * Fixed positions in worldSpecialTreasures back named shortcuts such as getDiamond and getMoney.
 * Awake keeps the first instance in its own static field and destroys the GameObject of any later
 * copy.
 */
using UnityEngine;

public class FactoryWorldEarthSprite : TORVOROFactorySprites
{


    public Sprite[] worldMinerals;
    public Sprite[] worldSpecials;
    public Sprite[] worldGrounds;
    public Sprite[] worldTreasures;
    public Sprite[] worldSpecialTreasures;

    protected override void onAwake() { }


    public Sprite getGround( int spritePos )
    {
        return checkAndReturn( worldGrounds, spritePos);
    }

    public Sprite getTreasure( int spritePos )
    {
        return checkAndReturn( worldTreasures, spritePos);
    }
    
    public Sprite getSpecialTreasure( int spritePos )
    {
        return checkAndReturn( worldSpecialTreasures, spritePos);
    }


    public Sprite getSpecial( int spritePos )
    {
        return checkAndReturn( worldSpecials, spritePos);
    }

    public Sprite getMineral( int spritePos )
    {
        return checkAndReturn( worldMinerals, spritePos);
    }

    // Special order
    public Sprite getDiamond()
    {
        // The positions in worldSpecialTreasures are 0 diamond, 1 pills, 2 wood, 3 fuel, 5 puzzle
        // and 6 money, and no getter here uses 4. Reordering the array in the Inspector changes
        // what each shortcut returns.
        return getSpecialTreasure(0);
    }

    public Sprite getMoney()
    {
        return getSpecialTreasure(6);
    }

    public Sprite getFuel()
    {
        return getSpecialTreasure(3);
    }

    public Sprite getWood()
    {
        return getSpecialTreasure(2);
    }

    public Sprite getPills()
    {
        return getSpecialTreasure(1);
    }

    public Sprite getPuzzle()
    {
        return getSpecialTreasure(5);
    }

    public static new FactoryWorldEarthSprite factory()
    {
        return fac;
    }    
    
    protected static new FactoryWorldEarthSprite fac = null; 
    /// <summary>
    /// Unlike the other factories, this Awake calls neither DontDestroyOnLoad nor onAwake. The kept
    /// instance is not marked to survive scene loads, and its onAwake hook is not run from here.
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
    }
    

}

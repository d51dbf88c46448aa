/*
 * Serves sprites for upgrades, diggers and the minerals of two worlds from Inspector-filled
 * arrays, handing each lookup to the inherited checkAndReturn. Its own Awake keeps a single
 * instance.
 */
using UnityEngine;

public class FactorySprite : TORVOROFactorySprites
{
    public Sprite[] gameUpgrades;
    public Sprite[] gameDiggers;


    public Sprite[] worldSprite0;
    public Sprite[] worldSprite1;
    
    protected override void onAwake() { }


    public Sprite getUpgrade( int spritePos )
    {
        return checkAndReturn( gameUpgrades, spritePos);
    }
    
    public Sprite getDigger( int spritePos )
    {
        return checkAndReturn( gameDiggers, spritePos);
    }
    
    public Sprite getMineralSprite(bool isMineral, int spritePos, int world)
    {
        // Positions above 999 are shifted down by 1000, so 1005 and 5 reach the same sprite, while
        // 999 stays as it is.
        if (spritePos > 999)
        {
            spritePos -= 1000;
        }
        // Worlds 0 and 1 each use their own array, and any other world returns null.
        switch (world)
        {
            case 0:
                return checkAndReturn( worldSprite0, spritePos);

            case 1:
                return checkAndReturn( worldSprite1, spritePos);
        }
        return null;
    }
    
    
    public static new FactorySprite factory()
    {
        return fac;
    }    
    
    /// <summary>
    /// Hides the inherited static, so factory() reads the instance that this Awake stores.
    /// </summary>
    protected static new FactorySprite fac = null; 
    /// <summary>
    /// The first instance becomes fac. A later instance destroys its GameObject and returns before
    /// DontDestroyOnLoad and onAwake can run.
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
        if (!isDestroyable)
        {
            DontDestroyOnLoad(gameObject);
        }
        onAwake();
    }
    

}

/*
 * Plays the game's sound effects and music through the shared TORVOROSoundManager. Each play
 * method pairs one clip from the inherited efxTable with one public float level declared here.
 * One-shot effects go through playDynamic. The Mamut run, engine, driving and digging sounds go
 * through playStatic on numbered slots and are ended by stopStatic on the same slot. playMusic
 * picks a track from musicTable by scene id, and callers reach the single instance through the
 * static factory().
 */
using UnityEngine;

/// <summary>
/// Every efxTable index used below, the highest being 40, must exist in the inherited table for its
/// method to find a clip.
/// </summary>
public class FactorySound : TORVOROFactorySound
{
    /// <summary>
    /// Unity serializes these public fields, so a value set in the Inspector replaces the default
    /// written here. Each one is passed to the sound manager together with its clip.
    /// </summary>
    public float ClickButton = 1.0f;
    public float ChangeTab = 1.0f;
    
    public float CloseButton = 1.0f;    
    public float SellAllMineralsButton = 1.0f;    
    public float AddCoins = 1.0f;    

    public float BuyButton = 1.0f;
    public float ClaimRewards = 1.0f;
    public float UpgradeDiggerOnNewTier = 1.0f;
    public float ShopRefill = 1.0f;
    public float ShopRepair = 1.0f;
    public float ThrowMineral = 1.0f;
    public float TurnOnNavigation = 1.0f;
    public float ArrivedToDestination = 1.0f;
    public float CantFindItem = 1.0f;
    public float FoundNewItem = 1.0f;
    public float EnterShop = 1.0f;
    public float BuildBase = 1.0f;
    public float BuildTeleport = 1.0f;
    public float EnterTeleport = 1.0f;
    public float GameOver = 1.0f;
    public float MineActivated = 1.0f;
    public float DiggerDeath = 1.0f;
    public float FallHit = 1.0f;
    public float IceBreake = 1.0f;
    public float LawaHit = 1.0f;
    public float GasHit = 1.0f;
    public float DiggerHit = 1.0f;
    public float WaterHit = 1.0f;
    public float StoneFalling = 1.0f;
    public float BombDynamiteExplosion = 1.0f;
    public float WinGame = 1.0f;
    public float TakeMineral = 1.0f;
    public float LowFuel = 1.0f;
    public float AddShield = 1.0f;
    public float AbsorbShield = 1.0f;
    public float FallingBlocks = 1.0f;
    public float DestroyBlock = 1.0f;
    public float MamutHit = 1.0f;
    public float MamutDead = 1.0f;
    public float MamutJump = 1.0f;
    public float MamutRun = 1.0f;
    public float Engine = 2.0f;
    /// <summary>
    /// Driving applies only to non-standard diggers; the standard digger plays its driving clip at
    /// a fixed 0.2 in playDriving.
    /// </summary>
    public float Driving = 0.02f;
    public float Digging = 1.0f;

    /// <summary>
    /// Music levels, each passed with its matching musicTable track in playMusic.
    /// </summary>
    public float MusicCity = 0.45f;
    public float MusicIce = 0.3f;
    public float MusicIceBattle = 0.45f;

    protected override void onAwake()
    {}

    /// <summary>
    /// Overriding the base method lets code holding a TORVOROFactorySound reference play this
    /// subclass's clip, efxTable index 1.
    /// </summary>
    public override void playClickButton()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[1], ClickButton);
    }

    public override void playChangeTab()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[12], ChangeTab);
    }
    
    public override void playCloseButton()
    {
    }

    public void playSellAllMineralsButton()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[3], SellAllMineralsButton);
    }

    public void playAddCoins()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[0], AddCoins);
    }
    
    public void playBuyButton()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[14], BuyButton);
    }
    
    public void playClaimRewards()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[4], ClaimRewards);
    }
    
    /// <summary>
    /// Shares clip index 4 with playClaimRewards, so only the float level can make the two sound
    /// different.
    /// </summary>
    public void playUpgradeDiggerOnNewTier()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[4], UpgradeDiggerOnNewTier);
    }
    
    public void playShopRefill()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[16], ShopRefill);
    }
    
    public void playShopRepair()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[17], ShopRepair);
    }
    
    public void playThrowMineral()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[15], ThrowMineral);
    }
    
    public void playTurnOnNavigation()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[18], TurnOnNavigation);
    }
    
    public void playArrivedToDestination()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[20], ArrivedToDestination);
    }
    
    public void playCantFindItem()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[22], CantFindItem);
    }
    
    public void playFoundNewItem()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[2], FoundNewItem);
    }
    
    public void playEnterShop()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[19], EnterShop);
    }
    
    public void playBuildBase()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[10], BuildBase);
    }
    
    /// <summary>
    /// Shares clip index 10 with playBuildBase and differs only by its own level.
    /// </summary>
    public void playBuildTeleport()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[10], BuildTeleport);
    }
    
    public void playEnterTeleport()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[21], EnterTeleport);
    }

    public void playGameOver()
    {
    }

    public void playMineActivated()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[31], MineActivated);
    }

    public void playDiggerDeath()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[26], DiggerDeath);
    }
    
    public void playFallHit()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[23], FallHit);
    }
    
    public void playIceBreake()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[27], IceBreake);
    }
    
    public void playLawaHit()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[28], LawaHit);
    }
    
    public void playGasHit()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[30], GasHit);
    }
    
    public void playDiggerHit()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[29], DiggerHit);
    }
    
    public void playWaterHit()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[24], WaterHit);
    }

    public void playStoneFalling()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[8], StoneFalling);
    }
    
    /// <summary>
    /// Uses clip index 26, the same clip as playDiggerDeath, with its own level.
    /// </summary>
    public void playBombDynamiteExplosion()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[26], BombDynamiteExplosion);
    }
    
    public void playWinGame()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[13], WinGame);
    }

    public void playTakeMineral()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[36], TakeMineral);
    }

    public void playLowFuel()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[7], LowFuel);
    }

    public void playAddShield()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[39], AddShield);
    }

    public void playAbsorbShield()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[40], AbsorbShield);
    }
    
    public void playFallingBlocks()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[34], FallingBlocks);
    }

    public void playDestroyBlock()
    {
        TORVOROSoundManager.sound().playDynamic(efxTable[35], DestroyBlock);
    }
    
    /// <summary>
    /// Ends the Mamut run on static slot 1 before the hit clip starts, so the run sound begun by
    /// playMamutRun does not carry on under it; the dead and jump methods do the same.
    /// </summary>
    public void playMamutHit()
    {
        factory().stopMamutRun();    
        TORVOROSoundManager.sound().playDynamic( efxTable[32], MamutHit);
    }
    
    public void playMamutDead()
    {
        factory().stopMamutRun();    
        TORVOROSoundManager.sound().playDynamic( efxTable[33], MamutDead);
    }

    public void playMamutJump()
    {
        factory().stopMamutRun();    
        TORVOROSoundManager.sound().playDynamic( efxTable[37], MamutJump);
    }
    
    /// <summary>
    /// Starts the Mamut run on static slot 1, which stopMamutRun and the hit, dead and jump methods
    /// clear.
    /// </summary>
    public void playMamutRun()
    {
        TORVOROSoundManager.sound().playStatic( 1, efxTable[38], MamutRun, true);
    }
    
    public void stopMamutRun()
    {
        TORVOROSoundManager.sound().stopStatic( 1);
    }
    
    /// <summary>
    /// Engine, driving and digging all use static slot 0. Because of that, stopEngine, stopDriving
    /// and stopDigging each end whichever of the three is on that slot.
    /// </summary>
    public void playEngine()
    {
        TORVOROSoundManager.sound().playStatic( 0, efxTable[6], Digging, true);
    }
    
    public void stopEngine()
    {
        TORVOROSoundManager.sound().stopStatic(0);
    }
    
    public void playDriving()
    {
        // The digger type in the world state picks the clip. DiggerTypes.STANDARD plays index 9 at
        // a fixed 0.2, and any other type plays index 11 at the Driving level, which is 0.02 by
        // default.
        int diggerSettingsId = PlayerController.world().diggerSettingsId;
        if(diggerSettingsId == DiggerTypes.STANDARD){
            TORVOROSoundManager.sound().playStatic(0, efxTable[9], 0.2f, true);
        }
        else{
            TORVOROSoundManager.sound().playStatic(0, efxTable[11], Driving, true);
        }
    }
    
    public void stopDriving()
    {
        TORVOROSoundManager.sound().stopStatic(0);
    }
    
    public void playDigging()
    {
        TORVOROSoundManager.sound().playStatic( 0, efxTable[5], Digging, true);
    }

    public void stopDigging()
    {
        TORVOROSoundManager.sound().stopStatic(0);
    }

    /// <summary>
    /// A scene id that matches no case starts no new track.
    /// </summary>
    public override void playMusic(int sceneID)
    {
        switch (sceneID)
        {
            case RSceneIds.CITY:
                TORVOROSoundManager.sound().playMusic(musicTable[0], MusicCity);
                break;

            case RSceneIds.GAME:
                TORVOROSoundManager.sound().playMusic(musicTable[1], MusicIce);
                break;
            
            // A literal id of -10 selects the third track, musicTable[2], at MusicIceBattle, so
            // musicTable must hold at least three tracks for every case to work.
            case -10:
                TORVOROSoundManager.sound().playMusic(musicTable[2], MusicIceBattle);
                break;
            
        }
    }

    /// <summary>
    /// Hides the base factory() and casts the base class's static instance. The cast gives null
    /// while no instance exists, and it throws InvalidCastException if the instance is some other
    /// TORVOROFactorySound subclass.
    /// </summary>
    public static new FactorySound factory()
    {
        return (FactorySound)TORVOROFactorySound.instance;
    }

}

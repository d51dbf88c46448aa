/*
 * A proximity mine tile built on the timer base class. While idle it shows a static mine sprite.
 * Each check measures the player's distance in fields, and when the player comes close enough it
 * plays the activation sound and starts the shaking timer; createShaking then shows the animated
 * mine. finishAction shakes the camera and writes MineralExplosion into nearby cells through
 * updateWorldIfNotImmortal. callSpecialAction cancels pending timer threads and detonates at once.
 */
using System;
using UnityEngine;

public class MineComponent : BaseTimerComponent
{
    private Vector2 playerPos;
    
    /// <summary>
    /// Both the horizontal and the vertical field distance to the player must be at most this
    /// value.
    /// </summary>
    private int distanceToKabum = 2;

    protected override void createFirst()
    {
        mAnim.enabled = false;
        mainParent.mineSprite.gameObject.SetActive(true);
        mainParent.mineSprite.color = Color.white;
        // A type other than the two mine types leaves whatever sprite the renderer already had.
        if (activeMinType == MineralType.MineralMine_0)
        {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
        }
        else if (activeMinType == MineralType.MineralMine_1)
        {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
        }
    }

    protected override void createShaking()
    {
        mainParent.mineSprite.gameObject.SetActive(true);
        mainParent.mineSprite.color = Color.white;
        // Unlike createFirst, every type other than MineralMine_0 gets special sprite 1 here.
        if (activeMinType == MineralType.MineralMine_0)
        {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
        }
        else
        {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
        }

        mAnim.enabled = true;
        mAnim.speed = UnityEngine.Random.Range(0.8f, 1.2f);
        mAnim.Play("MineActivatedAnim", 0, 0);
    }

    protected override int createFalling()
    {
        return 0;
    }

    /// <summary>
    /// This override ignores value; callSpecialAction passes 100.
    /// </summary>
    protected override void finishAction(int value)
    {
        //efekt bumm tutaj
        InGameController.get().shakeCameraFor(0.1f, gameObject.transform.position);
        //fieldy updaty
        int x = getFieldX();
        int y = getFieldY();

        // MineralMine_0 hits a plus shape; at (10, 5) that is (9,5), (10,5), (11,5), (10,4) and
        // (10,6). Any other type hits the full 3x3 square, which adds the four diagonals.
        if (activeMinType == MineralType.MineralMine_0)
        {
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x - 1, y);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x + 1, y);

            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y + 1);
        }
        else
        {
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x - 1, y + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x - 1, y);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x - 1, y - 1);

            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y - 1);

            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x + 1, y + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x + 1, y);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x + 1, y - 1);
        }

        FactorySound.factory().playBombDynamiteExplosion();
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY)
    {
        // Once shaking or falling has begun, later checks do not trigger the mine again.
        if(isActivated || isFalling)
        {
            return;
        }
        Player player = InGameController.getPlayer();
        if(player == null)
        {
            return;
        }
        int playerX = player.getPlayerFieldX();
        playerX = Mathf.Abs(playerX - fieldX);
        // Example: with the mine at (10, 7) and the player at (12, 8), |dx| = 2 and |dy| = 1, so
        // the mine activates; a player at (13, 7) has |dx| = 3 and does not trigger it.
        if (playerX <= distanceToKabum)
        {
            int playerY = player.getPlayerFieldY();
            playerY = Mathf.Abs(playerY - fieldY);
            if (playerY <= distanceToKabum)
            {
                // Fills in a type that was never learned, so the sprite choice and the blast shape
                // use the real mine type.
                if(activeMinType == MineralType.MineralUnknown)
                {
                    activeMinType = GameWorldHelper.getWorld(fieldX, fieldY);
                }
                FactorySound.factory().playMineActivated();
                startShakingStone(2000, 4000);
            }
        }
    }

    public override void callSpecialAction()
    {
        // Both pending threads are destroyed and cleared before the immediate blast, so no timer
        // is left running on this component.
        if(shakeThread != null)
        {
            shakeThread.destroy();
            shakeThread = null;
        }
        if(fallingThread != null)
        {
            fallingThread.destroy();
            fallingThread = null;
        }
        finishAction(100);
    }
}

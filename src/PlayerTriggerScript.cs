/*
 * Trigger kinds are plain static strings. Several death kinds share "death" and both hits share
 * "hit", so string comparison cannot tell them apart. None is null. RandomRewardsData pairs a
 * reward ID with an exclusive upper threshold for a random roll.
 */
using UnityEngine;

public struct PlayerTriggerTypes
{
    public static string None;
    public static string Teleport = "teleport";
    public static string Reset = "reset";
    public static string DeathFallHit = "death";
    public static string DeathExplosion = "death";
    public static string Death = "death";
    public static string DeathGas = "death";
    public static string DeathWater = "iceDeath";
    public static string DeathLawa = "lawaDeath";
    public static string DeathStone = "stoneDeath";
    public static string Hit = "hit";
    public static string HitShield = "hit";
}


public class RandomRewardsData
{
    public GameIds gameID = GameIds.Ico_Coins;
    public int randVal = 1000;


    public RandomRewardsData(GameIds id, int max)
    {
        this.gameID = id;
        this.randVal = max;
    }

    /// <summary>
    /// The bound is exclusive: with randVal 1000, a roll of 999 is in range and 1000 is not.
    /// </summary>
    public bool isInRange(int randomValue)
    {
        if (randomValue < randVal)
        {
            return true;
        }
        return false;
    }
}

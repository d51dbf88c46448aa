using UnityEngine;

/// <summary>
/// On the digger prefab: tells which world cells the digger can pass, stand on or dig, and hurts
/// it when hazards touch it (explosions and water in its own field, lava and gas next to it).
/// </summary>
public class PlayerCheckCollision : MonoBehaviour
{
    private const float HAZARD_INTERVAL = 1f;

    private Player player;
    private float timeToHazardCheck = 0f;
    private float explosionCooldown = 0f;

    public void setPlayer(Player owner)
    {
        player = owner;
        timeToHazardCheck = HAZARD_INTERVAL;
        explosionCooldown = 0f;
    }

    /// <summary>
    /// Air, built teleports and holders, and water can be entered; a blast cell only once it cleared.
    /// </summary>
    public static bool isPassable(MineralType t)
    {
        return t == MineralType.MineralEmpty || t == MineralType.MineralBaseEmpty ||
            t == MineralType.MineralTeleport || t == MineralType.MineralWoodHolder ||
            t == MineralType.MineralWater_0;
    }

    public static bool isPassableAt(int x, int y)
    {
        if (x < 0 || x >= PlayerController.world().xSize)
        {
            return false;
        }
        return isPassable(GameWorldHelper.getWorld(x, y));
    }

    public static bool isImmortal(MineralType t)
    {
        return t == MineralType.MineralImmortal || t == MineralType.MineralImmortal2 ||
            t == MineralType.MineralImmortal_Base || t == MineralType.MineralUnknown;
    }

    public static bool isLawa(MineralType t)
    {
        return t >= MineralType.MineralLawa_0 && t <= MineralType.MineralLawa_1;
    }

    public static bool isGas(MineralType t)
    {
        return t >= MineralType.MineralGas_0 && t <= MineralType.MineralGas_1;
    }

    /// <summary>
    /// Tiles only the golden drill breaks.
    /// </summary>
    public static bool needsGoldenDrill(MineralType t)
    {
        return t == MineralType.MineralHardToDestroy_1 || t == MineralType.MineralHardToDestroy_2 ||
            t == MineralType.MineralHardToDestroy_AlmostDestroyed_1 || t == MineralType.MineralHardToDestroy_AlmostDestroyed_2 ||
            t == MineralType.MineralStone_0 || t == MineralType.MineralExplosionStone_0 || t == MineralType.MineralExplosionStone_1;
    }

    public static bool isTreasureOrSpecial(MineralType t)
    {
        return t >= MineralType.TreasureBullDog && t <= MineralType.Mineral_Special_Treasure_6;
    }

    /// <summary>
    /// Worth asking GUtils.userCanDig about: that call uses up a golden drill charge, so walls,
    /// hazards and specials that no drill breaks are filtered out first.
    /// </summary>
    public static bool mayTryToDig(MineralType t)
    {
        if (isPassable(t) || isImmortal(t) || isLawa(t) || isGas(t) || isTreasureOrSpecial(t))
        {
            return false;
        }
        if (t == MineralType.MineralDeath || t == MineralType.MineralDigging || t == MineralType.MineralBonus_4 || t == MineralType.MineralSpecial_3 ||
            t == MineralType.MineralExplosion || t == MineralType.MineralExplosion2)
        {
            return false;
        }
        if (needsGoldenDrill(t) && PlayerController.get().getAura(GameIds.ActionGoldenDrill) <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Called every frame while the digger plays. Explosions hit at once (at most once a second),
    /// the other hazards once per second.
    /// </summary>
    public void updateHazards(float deltaTime)
    {
        int x = player.getPlayerFieldX();
        int y = player.getPlayerFieldY();
        MineralType own = GameWorldHelper.getWorld(x, y);

        explosionCooldown -= deltaTime;
        if ((own == MineralType.MineralExplosion || own == MineralType.MineralExplosion2) && explosionCooldown <= 0)
        {
            explosionCooldown = HAZARD_INTERVAL;
            float dmg = PlayerController.get().getExplosionArmorDamage(TORVORO.data().getInt("damage_explosion", 30));
            player.applyDamage(dmg, GameIds.ActionArmorExplosion, PlayerTriggerTypes.DeathExplosion);
            if (player.isPlayerDead())
            {
                return;
            }
        }

        timeToHazardCheck -= deltaTime;
        if (timeToHazardCheck > 0)
        {
            return;
        }
        timeToHazardCheck = HAZARD_INTERVAL;

        if (own == MineralType.MineralWater_0)
        {
            FactorySound.factory().playWaterHit();
            float dmg = PlayerController.get().getWaterArmorDamage(TORVORO.data().getInt("damage_water", 5));
            player.applyDamage(dmg, GameIds.ActionArmorWater, PlayerTriggerTypes.DeathWater);
            if (player.isPlayerDead())
            {
                return;
            }
        }

        bool lawa = false;
        bool gas = false;
        checkNeighbour(x - 1, y, ref lawa, ref gas);
        checkNeighbour(x + 1, y, ref lawa, ref gas);
        checkNeighbour(x, y - 1, ref lawa, ref gas);
        checkNeighbour(x, y + 1, ref lawa, ref gas);
        checkNeighbour(x, y, ref lawa, ref gas);

        if (lawa)
        {
            FactorySound.factory().playLawaHit();
            float dmg = PlayerController.get().getLawaArmorDamage(TORVORO.data().getInt("damage_lawa", 15));
            player.applyDamage(dmg, GameIds.ActionArmorLawa, PlayerTriggerTypes.DeathLawa);
            if (player.isPlayerDead())
            {
                return;
            }
        }
        if (gas)
        {
            FactorySound.factory().playGasHit();
            float dmg = PlayerController.get().getGasArmorDamage(TORVORO.data().getInt("damage_gas", 10));
            player.applyDamage(dmg, GameIds.ActionArmorGas, PlayerTriggerTypes.DeathGas);
        }
    }

    private static void checkNeighbour(int x, int y, ref bool lawa, ref bool gas)
    {
        MineralType t = GameWorldHelper.getWorld(x, y);
        if (isLawa(t))
        {
            lawa = true;
        }
        else if (isGas(t))
        {
            gas = true;
        }
    }

    /// <summary>
    /// Landing after a fall: the first 3 fields are free, every further one hurts.
    /// </summary>
    public void onLanded(int fallenFields)
    {
        if (fallenFields <= 3)
        {
            return;
        }
        FactorySound.factory().playFallHit();
        float raw = (fallenFields - 3) * TORVORO.data().getInt("damage_fall_per_field", 5);
        player.applyDamage(PlayerController.get().getFallArmorDamage(raw), GameIds.ActionArmorHit, PlayerTriggerTypes.DeathFallHit);
    }
}

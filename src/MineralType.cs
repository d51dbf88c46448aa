/// <summary>
/// Content of one world cell, stored as a byte in SaveWorld.worldArray. Ranges: minerals 0..30
/// (0..29 fit the backpack), treasures 31..45, special treasures 46..51, special tiles 97..99,
/// lava/gas 100..104, hard/portal tiles 111..114, explosions 201..205. Aliases mark range ends.
/// </summary>
public enum MineralType : byte
{
    /// <summary>
    /// Equal values are one value, so MineralSand and MineralBrokenAmetyst cannot be told apart in
    /// any comparison or switch.
    /// </summary>
    MineralSand = 0,
    MineralBrokenAmetyst = 0,
    /// <summary>
    /// collectFrom uses 29 as the top of the backpack range, so a cell holding 30 matches none of
    /// its branches.
    /// </summary>
    MineralHelium3 = 29,
    MineralBrokenDiamond = 29,
    MineralPlant = 29,

    TreasureBullDog = 31,
    TreasureAmphora = 45,

    /// <summary>
    /// collectFrom tests Mineral_Special_Treasure_4 (49) before the 46..51 range, so the puzzle
    /// branch wins.
    /// </summary>
    Mineral_Special_Treasure_1 = 46,
    Mineral_Special_Treasure_2 = 47,
    Mineral_Special_Treasure_3 = 48,
    Mineral_Special_Treasure_4 = 49,
    Mineral_Special_Treasure_5 = 50,
    Mineral_Special_Treasure_6 = 51,
    /// <summary>
    /// The value 46 covers ids 0..45 and equals Mineral_Special_Treasure_1.
    /// </summary>
    Count = 46,

    MineralSpecial_1 = 97,
    MineralSpecial_3 = 99,
    /// <summary>
    /// Sharing 97, MineralSpecial_1 also passes isPassable.
    /// </summary>
    MineralTeleport = 97,
    MineralWoodHolder = 98,

    MineralBonus_0 = 100,
    /// <summary>
    /// Sharing 100, isLawa (100..101) also matches MineralBonus_0.
    /// </summary>
    MineralLawa_0 = 100,
    MineralLawa_1 = 101,
    MineralGas_0 = 102,
    MineralGas_1 = 103,
    MineralBonus_4 = 104,

    MineralStone_0 = 105,
    MineralMine_0 = 106,
    MineralMine_1 = 107,
    MineralExplosionStone_0 = 108,
    MineralExplosionStone_1 = 109,
    MineralWater_0 = 110,

    MineralPortal_0 = 111,
    MineralPortal_3 = 114,
    /// <summary>
    /// Portal values 111..114 coincide with these, so needsGoldenDrill also matches portal cells.
    /// </summary>
    MineralHardToDestroy_1 = 111,
    MineralHardToDestroy_2 = 112,
    MineralHardToDestroy_AlmostDestroyed_1 = 113,
    MineralHardToDestroy_AlmostDestroyed_2 = 114,

    MineralShop1 = 115,
    MineralShop2 = 116,
    MineralShop3 = 117,
    MineralShop4 = 118,

    MineralDigging = 120,
    MineralImmortal = 121,
    MineralImmortal2 = 122,
    MineralImmortal_Base = 123,
    MineralBaseEmpty = 124,
    MineralGroundOnly = 125,
    MineralDeath = 126,

    /// <summary>
    /// updateHazards hurts only on 201 and 205.
    /// </summary>
    MineralExplosion = 201,
    MineralExplosion2 = 205,

    MineralUnknown = 250,
    MineralEmpty = 255
}

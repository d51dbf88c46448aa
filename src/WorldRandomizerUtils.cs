using UnityEngine;

/// <summary>
/// Builds the world of a new run from the part's data (WorldData.availableMinerals): every cell
/// below the surface rolls 0..999 once; the entries whose depth range holds the row take, in data
/// order, avabilityPercent cells of every thousand (so an entry with 15 fills 1.5% of its rows).
/// Cells no entry takes are plain ground. Bases get an empty room on an indestructible floor; a
/// part with the beat-boss goal ends in the boss cage under row BOSS_CAGE_TOP.
/// </summary>
public static class WorldRandomizerUtils
{
    public const int WORLD_X_SIZE = 100;
    public const int WORLD_Y_SIZE = 1000;

    /// <summary>
    /// Boss parts: row 98 is the cage roof (BossCageController counts rows below it as the cage),
    /// the arena is rows 99..110 over columns 30..69, everything else below the roof is solid.
    /// </summary>
    public const int BOSS_CAGE_TOP = 98;
    private const int BOSS_ARENA_LEFT = 30;
    private const int BOSS_ARENA_WIDTH = 40;
    private const int BOSS_ARENA_HEIGHT = 12;
    private const int BOSS_RESTART_X = 49;

    private const int BASE_HALF_WIDTH = 2;
    private const int BASE_HEIGHT = 3;

    public static SaveWorld newGame(World world, int part, MapWorldType mapWorldType, int diggerId)
    {
        SaveWorld save = new SaveWorld();
        save.world = (byte)world;
        save.worldPart = (byte)part;
        save.mapWorldType = (byte)mapWorldType;
        save.diggerSettingsId = (byte)diggerId;
        save.compasType = CompasType.compasNone;
        save.xSize = WORLD_X_SIZE;
        save.ySize = WORLD_Y_SIZE;
        save.worldArray = new byte[WORLD_X_SIZE * WORLD_Y_SIZE];

        WorldData data = GameData.getWorldPartFor(part);
        fillMinerals(save, data);

        save.randomBases();
        bool isBoss = data != null && save.isBossWorld();
        if (isBoss)
        {
            // Bases must stay reachable above the cage roof.
            for (int i = 1; i < SaveWorld.NUMBER_OF_BASES; i++)
            {
                save.baseBuildings[i].baseTeleportY = (short)Random.Range(15, BOSS_CAGE_TOP - 6);
            }
            createBossCage(save);
            save.createBossData(BOSS_RESTART_X, BOSS_CAGE_TOP - 1);
        }
        carveBases(save);

        TORVOROBaseAbstract.d("New world " + world + " part " + part + " digger " + diggerId + (isBoss ? " (boss)" : ""));
        return save;
    }

    /// <summary>
    /// Field position (x, positive row) of the boss platform: the middle of the arena floor.
    /// </summary>
    public static Vector2 getBossCagePosition()
    {
        return new Vector2(BOSS_ARENA_LEFT + BOSS_ARENA_WIDTH / 2, BOSS_CAGE_TOP + 1 + BOSS_ARENA_HEIGHT);
    }

    private static void fillMinerals(SaveWorld save, WorldData data)
    {
        byte[] world = save.worldArray;
        int width = save.xSize;
        RandomizerData[] minerals = data != null && data.availableMinerals != null ? data.availableMinerals : new RandomizerData[0];

        for (int x = 0; x < width; x++)
        {
            world[x] = (byte)MineralType.MineralEmpty;
        }

        RandomizerData[] inRow = new RandomizerData[minerals.Length];
        for (int row = 1; row < save.ySize; row++)
        {
            int count = 0;
            for (int i = 0; i < minerals.Length; i++)
            {
                RandomizerData mineral = minerals[i];
                if (mineral != null && mineral.typeOfDataForMap >= 0 && mineral.typeOfDataForMap <= 255 && mineral.fromDepth <= row && row <= mineral.toDepth)
                {
                    inRow[count++] = mineral;
                }
            }

            for (int x = 0; x < width; x++)
            {
                MineralType type = MineralType.MineralGroundOnly;
                int roll = Random.Range(0, 1000);
                int threshold = 0;
                for (int i = 0; i < count; i++)
                {
                    threshold += inRow[i].avabilityPercent;
                    if (roll < threshold)
                    {
                        type = (MineralType)(byte)inRow[i].typeOfDataForMap;
                        break;
                    }
                }
                world[row * width + x] = (byte)type;
            }
        }
    }

    /// <summary>
    /// An empty room for each base (5 fields wide, 3 high, its bottom row at the base's row) on an
    /// indestructible floor.
    /// </summary>
    private static void carveBases(SaveWorld save)
    {
        for (int i = 0; i < SaveWorld.NUMBER_OF_BASES; i++)
        {
            BuildData data = save.baseBuildings[i];
            if (data == null || data.baseTeleportX < 0 || data.baseTeleportY < 0)
            {
                continue;
            }
            for (int x = data.baseTeleportX - BASE_HALF_WIDTH; x <= data.baseTeleportX + BASE_HALF_WIDTH; x++)
            {
                for (int row = data.baseTeleportY - BASE_HEIGHT + 1; row <= data.baseTeleportY; row++)
                {
                    setCell(save, x, row, MineralType.MineralBaseEmpty);
                }
                setCell(save, x, data.baseTeleportY + 1, MineralType.MineralImmortal_Base);
            }
        }
    }

    /// <summary>
    /// Solid rock below the roof with the empty arena inside; the entrance next to the boss restart
    /// point is plain ground (BossCageController opens and seals it), and the restart point is free.
    /// </summary>
    private static void createBossCage(SaveWorld save)
    {
        for (int row = BOSS_CAGE_TOP; row < save.ySize; row++)
        {
            for (int x = 0; x < save.xSize; x++)
            {
                bool inArena = row > BOSS_CAGE_TOP && row <= BOSS_CAGE_TOP + BOSS_ARENA_HEIGHT &&
                    x >= BOSS_ARENA_LEFT && x < BOSS_ARENA_LEFT + BOSS_ARENA_WIDTH;
                setCell(save, x, row, inArena ? MineralType.MineralEmpty : MineralType.MineralImmortal);
            }
        }
        setCell(save, BOSS_RESTART_X + 1, BOSS_CAGE_TOP, MineralType.MineralGroundOnly);
        setCell(save, BOSS_RESTART_X, BOSS_CAGE_TOP - 1, MineralType.MineralEmpty);
        setCell(save, BOSS_RESTART_X + 1, BOSS_CAGE_TOP - 1, MineralType.MineralEmpty);
    }

    private static void setCell(SaveWorld save, int x, int row, MineralType type)
    {
        if (x < 0 || x >= save.xSize || row <= 0 || row >= save.ySize)
        {
            return;
        }
        save.worldArray[row * save.xSize + x] = (byte)type;
    }
}

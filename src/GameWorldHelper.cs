/// <summary>
/// Reads and writes the run's world (PlayerController.world().worldArray, xSize cells a row,
/// field y = -row) and keeps the visible fields of the dig scene up to date. Rows at or above 0
/// are open sky; cells outside the array read as indestructible.
/// </summary>
public static class GameWorldHelper
{
    public static MineralType getWorld(int x, int y)
    {
        int index = toIndex(x, y);
        if (index == SKY)
        {
            return MineralType.MineralEmpty;
        }
        if (index < 0)
        {
            return MineralType.MineralImmortal;
        }
        return (MineralType)PlayerController.world().worldArray[index];
    }

    /// <summary>
    /// The map scene shows the same world.
    /// </summary>
    public static MineralType getMapWorldField(int x, int y)
    {
        return getWorld(x, y);
    }

    public static bool isEmptyInWorld(int x, int y)
    {
        MineralType type = getWorld(x, y);
        return type == MineralType.MineralEmpty || type == MineralType.MineralBaseEmpty;
    }

    /// <summary>
    /// Writes the cell and redraws its field when visible. False for sky, cells outside the
    /// world, or when the cell already holds the type.
    /// </summary>
    public static bool updateWorld(MineralType type, int x, int y)
    {
        int index = toIndex(x, y);
        if (index < 0)
        {
            return false;
        }
        byte[] world = PlayerController.world().worldArray;
        if (world[index] == (byte)type)
        {
            return false;
        }
        world[index] = (byte)type;

        GameWorld gameWorld = GameWorld.get();
        if (gameWorld != null)
        {
            gameWorld.refreshFieldAt(x, y);
        }
        return true;
    }

    /// <summary>
    /// Used by blasts: indestructible rock, bases and teleports stay as they are.
    /// </summary>
    public static void updateWorldIfNotImmortal(MineralType type, int x, int y)
    {
        MineralType actual = getWorld(x, y);
        if (actual == MineralType.MineralImmortal ||
            actual == MineralType.MineralImmortal2 ||
            actual == MineralType.MineralImmortal_Base ||
            actual == MineralType.MineralBaseEmpty ||
            actual == MineralType.MineralTeleport)
        {
            return;
        }
        updateWorld(type, x, y);
    }

    /// <summary>
    /// Runs the actions of the cell's field again (a holder or stone reacting to a change nearby).
    /// </summary>
    public static void updateActualStatus(int x, int y)
    {
        GameWorld gameWorld = GameWorld.get();
        if (gameWorld == null || toIndex(x, y) < 0)
        {
            return;
        }
        gameWorld.updateActionsAt(x, y);
    }

    private const int SKY = -2;

    /// <summary>
    /// Array index of the cell; SKY for y at or above 0 or with no world, -1 outside the world.
    /// </summary>
    private static int toIndex(int x, int y)
    {
        if (y >= 0)
        {
            return SKY;
        }
        SaveWorld world = PlayerController.world();
        if (world == null || world.worldArray == null)
        {
            return SKY;
        }
        int width = world.xSize;
        if (x < 0 || x >= width)
        {
            return -1;
        }
        long index = (long)(-y) * width + x;
        if (index >= world.worldArray.Length)
        {
            return -1;
        }
        return (int)index;
    }
}

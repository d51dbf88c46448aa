/*
 * Converts a map coordinate into a mineral type from the active world's byte array. Rows are 100
 * cells wide and indexed by -y. Anything at or above y = 0, or any coordinate read without an
 * active world, is empty.
 */
using UnityEngine;

public class ToolWorldHelper : MonoBehaviour
{
    //
    // Need to get Mineral type by transforming player position to 2D array structure
    //

    public static MineralType getMapWorldField(int x, int y)
    {
        return getWorldPriv(x, y);
    }

    private static MineralType getWorldPriv(int x, int y)
    {
        if (y >= 0)
        {
            return MineralType.MineralEmpty;
        }

        if (ToolsMap.getMap().activeWorld == null)
        {
            return MineralType.MineralEmpty;
        }

        byte[] miniatureWorld = ToolsMap.getMap().activeWorld.worldArray;

        int width = 100;

        // checking bounds
        if (x >= miniatureWorld.Length)
        {
            return MineralType.MineralImmortal;
        }
        if (x < 0)
        {
            return MineralType.MineralImmortal;
        }

        if (x >= width)
        {
            return MineralType.MineralImmortal;
        }

        // calculate coordinate to array
        int cellIndex = (-y) * width + x;

        if (cellIndex >= miniatureWorld.Length)
        {
            return MineralType.MineralImmortal;
        }
        if (cellIndex < 0)
        {
            return MineralType.MineralImmortal;
        }


        return (MineralType)(miniatureWorld[cellIndex]);
    }
}

/*
 * Serializable snapshot of one world run. It holds the encoded world grid, world and planet ids,
 * grid size, fuel, life, backpack counts, chosen actions, digger position, goal progress, and
 * building slots. In baseBuildings, the first NUMBER_OF_BASES slots are bases and the rest are
 * teleports. restartData resets everything to defaults and the constructor calls it. randomBases
 * places the bases; the teleport methods claim, validate and count the teleport slots; the goal
 * methods change per-goal counters with bounds checks. encrypt, decrypt and updateToNewVersion
 * have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveWorld : TORVOROSavable
{
    /// <summary>
    /// Data about world.
    /// </summary>
    public byte[] worldArray;

    /// <summary>
    /// Active world part.
    /// </summary>
    public byte worldPart;
   
    /// <summary>
    /// Active planet.
    /// </summary>
    public byte world;

    public byte mapWorldType;

    /// <summary>
    /// Active kind of compas.
    /// </summary>
    public CompasType compasType;

    /// <summary>
    /// Xsize of world.
    /// </summary>
    public short xSize = 100;

    /// <summary>
    /// Ysize of world.
    /// </summary>
    public short ySize = 1000;

    public float activeFuel = 8;

    public float activeLife = 75; //default should be 75

    public short[] activeBackpackMinerals = new short[30];

    public short[] activeBackpackActions = new short[30];

    /// <summary>
    /// restartData fills each of the four slots with 0xFF rather than 0.
    /// </summary>
    public byte[] activeUserChoosedActions = new byte[4];

    /// <summary>
    /// Digge pos x.
    /// </summary>
    public float diggerPosX = 14;

    /// <summary>
    /// Digger pos y.
    /// </summary>
    public float diggerPosY = 0;

    /// <summary>
    /// Set digger setting id.
    /// </summary>
    public byte diggerSettingsId = 0;

    /// <summary>
    /// Data about builded building in base.
    /// </summary>
    public BuildData[] baseBuildings = new BuildData[15];

    public uint[] worldGoalsActiveValue = new uint[20];

    public bool finishWorldPanelWasShown;

    public ushort[] activeShieldsOrAura = new ushort[50];
    /// <summary>
    /// With 15 slots, indexes 0 to 4 are bases and 5 to 14 are teleports; every teleport loop
    /// starts at this index.
    /// </summary>
    public const int NUMBER_OF_BASES = 5;
    public BossData boss;

    public SaveWorld()
    {
        // Field initializers run before this body, so the arrays exist when restartData clears
        // them.
        restartData();
    }

    public void log()
    {
        // The money and score entries always print 0.
        string log = "" +
            "activeMoney: " + 0 +
            " activeScore: " + 0 +
            "\nactiveFuel: " + activeFuel +
            " activeLife: " + activeLife +
            "\ndiggerSettingsId: " + diggerSettingsId +
            " world: " + world +
            "\nmapWorldType: " + mapWorldType +
            "\ndiggerPosX: " + diggerPosX +
            " diggerPosY: " + diggerPosY;

        TORVOROBaseAbstract.d(log);
    }

    public override void updateToNewVersion(short oldVersion, short newVersion)
    {
    }

    public override void decrypt()
    {
    }

    public override void encrypt()
    {
    }

    public void restartData()
    {
        TORVOROBaseAbstract.d("Restart Data");
        boss = null;
        // Fresh BuildData objects replace all 15 slots, each unbuilt at (-1, -1). Slots below
        // NUMBER_OF_BASES are bases and the rest are teleports.
        baseBuildings = new BuildData[15];
        for (short i = 0; i < baseBuildings.Length; i++)
        {
            BuildData data = new BuildData();
            data.baseTeleportX = -1;
            data.baseTeleportY = -1;
            data.isBuild = false;
            if (i >= NUMBER_OF_BASES)
            {
                data.isTeleport = true;
            }
            else
            {
                data.isTeleport = false;
            }
            baseBuildings[i] = data;
        }

        // These arrays are cleared in place, not reallocated, so they keep whatever length they
        // already have.
        for (short i = 0; i < activeBackpackMinerals.Length; i++)
        {
            activeBackpackMinerals[i] = 0;
        }

        for (short i = 0; i < activeBackpackActions.Length; i++)
        {
            activeBackpackActions[i] = 0;
        }

        for (int i = 0; i < activeUserChoosedActions.Length; i++)
        {
            activeUserChoosedActions[i] = 0xFF;
        }

        for (int i = 0; i < worldGoalsActiveValue.Length; i++)
        {
            worldGoalsActiveValue[i] = 0;
        }

        for (int i = 0; i < activeShieldsOrAura.Length; i++)
        {
            activeShieldsOrAura[i] = 0;
        }

        activeFuel = 8f;
        activeLife = 75f;
    }

    /// <summary>
    /// Edits the existing slot objects, so every slot must already be non-null, as restartData
    /// leaves them.
    /// </summary>
    public void randomBases()
    {
        TORVOROBaseAbstract.d("Random bases...");
        BuildData data;

        // Base 0 is always built, at (10, 0).
        data = baseBuildings[0];
        data.isBuild = true;
        data.isTeleport = false;
        data.baseTeleportX = 10;
        data.baseTeleportY = 0;

        // Fixed at 100 rather than taken from xSize.
        int startRightSide = 100;
        for (short i = 1; i < NUMBER_OF_BASES; i++)
        {
            data = baseBuildings[i];
            data.isBuild = false;
            data.isTeleport = false;
            // Random.Range with ints excludes the upper bound. With ySize 1000, bases 1 to 3 get X
            // in 10..89 and Y in 50..899, and base 4 (the last) gets Y in 930..984.
            data.baseTeleportX = (short)UnityEngine.Random.Range(10, startRightSide - 10);
            data.baseTeleportY = (short)UnityEngine.Random.Range(50, ySize - 100);
            if(i == NUMBER_OF_BASES - 1)
            {
                data.baseTeleportY = (short)UnityEngine.Random.Range(ySize - 70, ySize - 15);
            }
        }

        // Teleport slots return to unbuilt at (-1, -1).
        for (short i = NUMBER_OF_BASES; i < baseBuildings.Length; i++)
        {
            data = baseBuildings[i];
            data.isBuild = false;
            data.isTeleport = true;
            data.baseTeleportX = -1;
            data.baseTeleportY = -1;
        }
    }

    public bool buildTeleportIfCan(int fieldX, int fieldY)
    {
        // Claims the first null or unbuilt teleport slot with a new BuildData holding the
        // coordinates narrowed to short. It returns false only when all teleport slots are built.
        for (short i = NUMBER_OF_BASES; i < baseBuildings.Length; i++)
        {
            if(baseBuildings[i] == null || baseBuildings[i].isBuild == false)
            {
                baseBuildings[i] = new BuildData();
                baseBuildings[i].isBuild = true;
                baseBuildings[i].isTeleport = true;
                baseBuildings[i].baseTeleportX = (short)fieldX;
                baseBuildings[i].baseTeleportY = (short)fieldY;
                return true;
            }
        }

        return false;
    }

    public bool checkIfWeCanBuildTeleport()
    {
        bool returnValue = false;
        for (short i = NUMBER_OF_BASES; i < baseBuildings.Length; i++)
        {
            BuildData data = baseBuildings[i];
            if (data != null && data.isBuild == true)
            {
                // The grid lookup negates the stored Y. A built slot whose cell no longer holds
                // MineralTeleport is freed, with its coordinates reset to 0 rather than -1, and
                // counts as available.
                if(GameWorldHelper.getWorld(data.baseTeleportX, -data.baseTeleportY) != MineralType.MineralTeleport)
                {
                    baseBuildings[i].isBuild = false;
                    baseBuildings[i].baseTeleportX = 0;
                    baseBuildings[i].baseTeleportY = 0;
                    returnValue = true;
                }
            }
            else
            {
                returnValue = true;
            }
        }
        // True if any teleport slot is null, unbuilt or was just freed. The call also frees stale
        // slots, so it changes state.
        return returnValue;
    }

    public BuildData[] getBases()
    {
        return baseBuildings;
    }

    public int getNumberOfBuildedTeleports()
    {
        int retVal = 0;
        for (short i = NUMBER_OF_BASES; i < baseBuildings.Length; i++)
        {
            BuildData data = baseBuildings[i];
            if (data != null && data.isBuild == true && data.isTeleport == true)
            {
                retVal++;
            }
        }
        return retVal;
    }

    public int getMaxNumberOfTeleports()
    {
        // 15 - 5 = 10 with the default array.
        return baseBuildings.Length - NUMBER_OF_BASES;
    }

    public void upgradeGoalFor(uint toAdd, int goalID)
    {
        // A negative id or an id past the end is ignored without error.
        if (worldGoalsActiveValue == null ||
            worldGoalsActiveValue.Length <= goalID ||
            goalID < 0)
        {
            return;
        }

        // uint addition wraps around on overflow in C#'s default unchecked context.
        worldGoalsActiveValue[goalID] += toAdd;
    }

    public void setGoalFor(uint newValue, int goalID)
    {
        if (worldGoalsActiveValue == null ||
            worldGoalsActiveValue.Length <= goalID ||
            goalID < 0)
        {
            return;
        }

        worldGoalsActiveValue[goalID] = newValue;
    }

    public long getGoalValueFor(int goalID)
    {
        if (worldGoalsActiveValue == null ||
            worldGoalsActiveValue.Length <= goalID ||
            goalID < 0)
        {
            // A long return type lets -1 mark a bad id while every uint value still fits.
            return -1;
        }

        return worldGoalsActiveValue[goalID];
    }

    public bool isBossWorld()
    {
        WorldData data = GameData.getWorldPartFor(worldPart);
        // Loops as many times as the world part has available goals and asks GameData for goal i
        // of this worldPart. It returns true as soon as one goal is Goal_Beat_Boss.
        for (int i = 0; i < data.availableGoals.Length; i++)
        {
            GoalData goalData = GameData.getGoalFor(i, worldPart);
            if (goalData.type == GameIds.Goal_Beat_Boss)
            {
                return true;
            }
        }

        return false;
    }

    public void createBossData(int diggerX, int diggerY)
    {
        // Replaces any earlier boss record; the digger coordinates are narrowed to short.
        boss = new BossData();
        boss.wasBossKilled = false;
        boss.diggerRestartX = (short)diggerX;
        boss.diggerRestartY = (short)diggerY;
    }

    public BossData getBossData()
    {
        return boss;
    }
}

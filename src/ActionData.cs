/// <summary>
/// Exposes one action's configuration as typed read-only properties, each read by key through the
/// inherited getInt or getIArray with a default for a missing key. getTeleportCost adds a cost that
/// depends on shared player and world state. The type field is set from outside and selects the
/// teleport pricing; other types just pay the base in-game cost.
/// </summary>
public class ActionData : TORVOROInterfaceData
{
    public GameIds type;
    /// <summary>
    /// We need to pay with money
    /// </summary>
    public long actions_unlock_cost
    {
        get
        {
            return getInt("actions_unlock_cost", 0);
        }
    }

    /// <summary>
    /// We need to use the resources
    /// </summary>
    public long actions_cost_in_game
    {
        get
        {
            return getInt("actions_cost_in_game", 0);
        }
    }

    public int actions_max_level
    {
        get
        {
            return getInt("actions_max_level", 0);
        }
    }

    public int actions_required_user_level_to_unlock
    {
        get
        {
            return getInt("actions_required_user_level_to_unlock", 0);
        }
    }


    public int refreshTimeInMS
    {
        get
        {
            // With no configured refresh time, the action refreshes every 1000 ms.
            return getInt("actions_refresh_time", 1000);
        }
    }

    public int ID
    {
        get
        {
            return getInt("action_id", -1);
        }
    }


    public int[] actions_update_cost_in_city
    {
        get
        {
            return getIArray("actions_update_cost_in_city");
        }
    }

    public int[] actions_statistics
    {
        get
        {
            return getIArray("actions_statistics");
        }
    }

    public int[] actions_boss_hit
    {
        get
        {
            return getIArray("actions_boss_hit");
        }
    }

    /// <summary>
    /// lvl is used directly as an index into the configured array, so it must lie between 0 and the
    /// array's length minus 1. The array is fetched again on every call.
    /// </summary>
    public long getUpdateCostForActionInCity(int lvl)
    {
        return actions_update_cost_in_city[lvl];
    }


    /// <summary>
    /// Teleport price grows with teleports used plus teleports built and is capped at max times the
    /// base cost. Example with base 100 and max 5: used 2 plus built 1 gives 300, and used 4 plus
    /// built 2 (6 is at least 5) gives 500.
    /// </summary>
    public long getTeleportCost()
    {
        long val = actions_cost_in_game;
        if (type == GameIds.ActionStationTeleport)
        {
            int teleportUsed = PlayerController.get().getActionNumberForId(GameIds.ActionStationTeleport);
            int currentNumber = PlayerController.world().getNumberOfBuildedTeleports();
            int maxNumber = PlayerController.world().getMaxNumberOfTeleports();

            teleportUsed += currentNumber;
            if (teleportUsed >= maxNumber)
            {
                val *= maxNumber;
            }
            else
            {
                val = teleportUsed * val;
            }

            // With no teleports used or built the product is 0, so the price is raised back to the
            // base cost.
            if(val < actions_cost_in_game)
            {
                val = actions_cost_in_game;
            }
            

        }
        return val;
    }


}

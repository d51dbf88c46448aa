using UnityEngine;

/// <summary>
/// On the digger prefab: decides whether the digger may use an item now, picks up what a dug
/// field held, and runs the field events the digger starts (defusing mines, water flowing in).
/// </summary>
public class PlayerActionChecker : MonoBehaviour
{
    private Player player;
    private DiggerMove move;
    private bool isMineDialogOpen = false;

    public void setPlayer(Player owner, DiggerMove ownerMove)
    {
        player = owner;
        move = ownerMove;
        isMineDialogOpen = false;
    }

    /// <summary>
    /// Items are used only by a live, placed digger that stands still (not digging or falling)
    /// and is not in the middle of a mine dialog.
    /// </summary>
    public bool mayDoAction()
    {
        if (player == null || player.isPlayerDead() || !player.isPlayerStarted() || player.isWaitingForMap())
        {
            return false;
        }
        if (isMineDialogOpen)
        {
            return false;
        }
        return !move.isDiggingNow() && !move.isFallingNow();
    }

    /// <summary>
    /// Picks up what the dug field held: minerals go to the backpack, treasures pay coins, gems,
    /// pills and wood are added, the puzzle piece unlocks a puzzle part.
    /// </summary>
    public void collectFrom(MineralType type, int x, int y)
    {
        byte typeId = (byte)type;
        int world = PlayerController.world().world;
        PlayerController pc = PlayerController.get();

        if (typeId >= (byte)MineralType.MineralSand && typeId <= (byte)MineralType.MineralHelium3)
        {
            if (!pc.playerAddMineral(typeId))
            {
                return;
            }
            GC.game().foundMinerals++;
            GC.game().updateMineralFor(type, world);
            AchievementsUtils.unlockAchievement(world, type);
            pc.callUpdateMineralsFindGoal(1);
            return;
        }

        if (typeId >= (byte)MineralType.TreasureBullDog && typeId <= (byte)MineralType.TreasureAmphora)
        {
            pc.playerAddSpecial(type);
            GC.game().updateMineralFor(type, world);
            AchievementsUtils.unlockAchievement(world, type);
            pc.callUpdateTreasureFindGoal(1);
            pc.callUpdateMoneyGoal();
            return;
        }

        if (type == MineralType.Mineral_Special_Treasure_4)
        {
            // The puzzle piece: the dialog stops the game and pays out itself.
            GC.game().updateMineralFor(type, world);
            pc.callUpdatePuzzleFindGoal(1);
            pc.unlockNewPuzzleItem(delegate ()
            {
                PlayerController.get().callUpdateDiamondGoal();
            });
            return;
        }

        if (typeId >= (byte)MineralType.Mineral_Special_Treasure_1 && typeId <= (byte)MineralType.Mineral_Special_Treasure_6)
        {
            pc.playerAddSpecial(type);
            GC.game().updateMineralFor(type, world);
            pc.callUpdateDiamondGoal();
            pc.callUpdatePillsGoal();
            pc.callUpdateWoodGoal();
        }
    }

    /// <summary>
    /// A freshly dug field next to water (sides or above) fills with it and the water spreads.
    /// </summary>
    public void letWaterIn(int x, int y)
    {
        if (GameWorldHelper.getWorld(x - 1, y) == MineralType.MineralWater_0 ||
            GameWorldHelper.getWorld(x + 1, y) == MineralType.MineralWater_0 ||
            GameWorldHelper.getWorld(x, y + 1) == MineralType.MineralWater_0)
        {
            GUtils.updateFieldWater(x, y);
        }
    }

    /// <summary>
    /// Drilling into a mine opens the defuse dialog with the game paused: a win clears the mine,
    /// anything else blows it up.
    /// </summary>
    public void openMineDialog(int x, int y)
    {
        if (isMineDialogOpen)
        {
            return;
        }
        isMineDialogOpen = true;
        UIController.getUI().pauseGame();
        MineGUI.create(delegate (int dialogId, TORVORODialogButtonType type)
        {
            if (!isMineDialogOpen)
            {
                return;
            }
            isMineDialogOpen = false;
            if (type == TORVORODialogButtonType.DialogOK)
            {
                GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
            }
            else
            {
                blowUpMine(x, y);
            }
            UIController.getUI().resumeGame();
        }).onShow();
    }

    private static void blowUpMine(int x, int y)
    {
        MineralType t = GameWorldHelper.getWorld(x, y);
        if (t != MineralType.MineralMine_0 && t != MineralType.MineralMine_1)
        {
            return;
        }
        GameWorld world = GameWorld.get();
        Field field = world != null ? world.getFieldAt(x, y) : null;
        if (field != null && field.callSpecialAction())
        {
            return;
        }
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, x, y);
    }
}

/*
 * Builds the grid of achievement buttons for the current world, with one entry per mineral type
 * that has an achievement to show. refreshAchievementMinerals walks the mineral types to fill
 * idsList and sorts it. The grid base class then reads getCountOfGrid and OnCreateButton to fill
 * the buttons. A claim reported by a button through onNotifyFromButton marks the achievement as
 * claimed, rebuilds the list, grants the diamonds at once and defers the experience until the
 * reward dialogs have closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsGUI : TORVOROHorizontalGridGuiPanelInterface
{
    public UILabel lFullUnlocked;

    /// <summary>
    /// Byte values of MineralType, read by position in OnCreateButton. Each refresh replaces the
    /// list with a new one instead of clearing it.
    /// </summary>
    private List<int> idsList = new List<int>();

    public override void onAwake(TORVOROData data)
    {
        createGrid();
    }

    private void refreshAchievementMinerals()
    {
        AchievementsUtils.checkAchievementsAvability();

        int allAchievements = AchievementsUtils.getAchievementCountForWorld(PlayerController.world().world);

        MineralType prevMineral = MineralType.MineralEmpty;
        idsList = new List<int>();

        // Runs exactly allAchievements steps. A MineralDeath result adds no id and only moves
        // prevMineral one byte value forward, so idsList can end up shorter than allAchievements.
        for (int i = 0; i < allAchievements; i++)
        {
            MineralType mineral = AchievementsUtils.getNextNonEmptyAchievementFor(PlayerController.world().world, prevMineral);
            if (mineral == MineralType.MineralDeath)
            {
                byte mineralValue = (byte)prevMineral;
                mineralValue++;
                prevMineral = (MineralType)mineralValue;
            }
            else
            {
                prevMineral = mineral;
                idsList.Add((byte) mineral);
            }
        }

        // Claimable entries compare as greater, so they sort toward the end.
        idsList.Sort((x, y) =>
        {
            // List.Sort is not stable, so entries that compare equal (both claimable or both not)
            // keep no particular order between refreshes.
            if (canClaim((MineralType)(byte)x) && !canClaim((MineralType)(byte)y))
            {
                return 1;
            }

            if (canClaim((MineralType)(byte)y) && !canClaim((MineralType)(byte)x))
            {
                return -1;
            }

            return 0;
        });

        updateGrid();
    }
    
    public override int getCountOfGrid()
    {
        return idsList.Count;
    }

    public override void onShowUpdate()
    {
        refreshAchievementMinerals();

        int allAchievements = AchievementsUtils.getAchievementCountForWorld(PlayerController.world().world);
        // A count of zero for the world shows the "fully unlocked" label. The grid is refreshed in
        // either case.
        if (allAchievements <= 0)
        {
            lFullUnlocked.gameObject.SetActive(true);
        }
        else
        {
            lFullUnlocked.gameObject.SetActive(false);
        }
        refreshGrid();
        updateCounters();
    }

    /// <summary>
    /// Returns true only when the achievement is unlocked and not yet claimed. Either lookup
    /// failing that condition gives false.
    /// </summary>
    private bool canClaim(MineralType minType)
    {
        bool unlocked = AchievementsUtils.isAchievementUnlocked(PlayerController.world().world, minType);
        if (!unlocked)
        {
            return false;
        }
        bool claimed = AchievementsUtils.isAchievementClaimed(PlayerController.world().world, minType);
        if (unlocked && claimed == false)
        {
            return true;
        }

        return false;
    }
    

    public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        // The grid can ask for more cells than there are ids, and those extra buttons are hidden.
        // Shown buttons must be BtnAchievementsScript, because of the cast below.
        if (position >= idsList.Count)
        {
            newButton.gameObject.SetActive(false);
            return;
        }
        newButton.gameObject.SetActive(true);

        BtnAchievementsScript achievementBtn = (BtnAchievementsScript)newButton;
        achievementBtn.initAs(idsList[position], this);
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        // btnID is the mineral byte that initAs received from idsList. The claim is recorded
        // before onShowUpdate, so the rebuilt and re-sorted list already sees it as claimed.
        AchievementsUtils.claimAchievement(PlayerController.world().world, (MineralType)(byte)btnID);
        onShowUpdate();

        long expToAdd = GameData.getAchievementExpFor(PlayerController.world().world, btnID);
        long diamondsToAdd = GameData.getAchievementRewardFor(PlayerController.world().world, btnID);

        // Diamonds are granted immediately. Experience is added only in the nested callback, after
        // the reward dialog closes and the three daily rewards finish.
        GUtils.changeValueFor(GameIds.Ico_Diamonds, diamondsToAdd);
        
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        list.Add(GlobalRewardItems.create(expToAdd, GlobalSprites.factory().getExp()));
        list.Add(GlobalRewardItems.create(diamondsToAdd, GlobalSprites.factory().getDiamond()));

        GlobalRewardAchieveGUI view = GlobalRewardAchieveGUI.create().onShowWithItems(list);
        view.setDelegate((dialogId, dialog) => 
        {
            onShowUpdate();

            DailyRewardGUI.show3RandomRewards(true, () =>
            {
                // The save runs before the experience change on the next line within the same
                // callback.
                PlayerController.get().save(true);
                GUtils.changeValueFor(GameIds.Ico_Exp, expToAdd);
            });
        });
    }

}

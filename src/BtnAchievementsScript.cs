/*
 * Shows one achievement button per mineral or treasure id held in btnID. The icon is tinted black
 * until the achievement is unlocked and white after it. The experience and diamond rewards for the
 * current world are shown beside it. The claim button is enabled only while the achievement is
 * unlocked but not yet claimed. initButton zeroes both reward icons, fills them through
 * updateView, then sets the claim button through refresh. A click notifies the parent and then
 * replays that refresh.
 */
using UnityEngine;

public class BtnAchievementsScript : TORVOROButtonBaseScript {

    public UI2DSprite icoSprite;
    public IcoValueScript reward;
    public IcoValueScript rewardPills;
    public DiggerButton btnClaim;

    public override void onAwake()
    {
    }

    private void updateView()
    {
        if (FactoryWorldEarthSprite.factory() != null)
        {
            // Ids from TreasureBullDog upward index treasures from zero, so btnID equal to
            // TreasureBullDog plus 2 picks treasure 2; lower ids are passed straight through as
            // mineral ids.
            if (btnID >= (int)MineralType.TreasureBullDog)
            {
                icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getTreasure(btnID - (int)MineralType.TreasureBullDog);
            }
            else
            {
                icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral(btnID);
            }
        }
        // The cast through byte keeps only the low 8 bits of btnID, the same conversion used in
        // refresh and onClickedButton.
        if (!AchievementsUtils.isAchievementUnlocked(PlayerController.world().world, (MineralType)(byte)btnID))
        {
            icoSprite.color = Color.black;
        }
        else
        {
            icoSprite.color = Color.white;
        }

        reward.refreshAs(GameData.getAchievementExpFor(PlayerController.world().world, btnID));
        rewardPills.refreshAs(GameData.getAchievementRewardFor(PlayerController.world().world, btnID));
    }

    protected override void initButton()
    {
        reward.initAs(GameIds.Ico_Exp, 0);
        rewardPills.initAs(GameIds.Ico_Diamonds, 0);
        updateView();
        refresh();
    }

    public override void refresh()
    {
        int world = PlayerController.world().world;
        MineralType mineral = (MineralType)(byte)btnID;

        // If achievement already claimed.
        if (AchievementsUtils.isAchievementClaimed(world, mineral))
        {
            // An already claimed achievement returns before either branch, leaving the claim
            // button in the state it last had.
            return;
        }

        // If achievement unlocked to claim = active claim button.
        if (AchievementsUtils.isAchievementUnlocked(world, mineral))
        {
            btnClaim.enableBtn();
        }
        // Else disable button.
        else
        {
            btnClaim.disableBtn();
        }
    }

    public override void onClickedButton()
    {
        // Verify current mineral in achievement.
        if (AchievementsUtils.isAchievementClaimed(PlayerController.world().world, (MineralType)(byte)btnID))
        {
            return;
        }
        FactorySound.factory().playClaimRewards();
        notifyParentWithId();
        refresh();
    }
}

/*
 * Fills an event button with fixed labels and the mineral sprite fetched with id 3, and hides
 * every reward slot and the claim button. refresh then writes a fixed progress text and shows
 * reward slot 0 as coins worth 534 times btnID, so btnID 2 shows 1068.
 */
using UnityEngine;

public class BtnEventScript : TORVOROButtonBaseScript {

    public UILabel lName;
    public UILabel lDesc;
    public UILabel lPercent;
    public UI2DSprite icoSprite;
    public IcoValueScript[] rewards;
    public GameObject btnClaim;

    protected override void initButton()
    {
        lName.text = "BOMB " + btnID;
        lDesc.text = "DESC\nDESC";
        icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral(3);

        btnClaim.SetActive(false);
        hideRewards();

        refresh();
    }

    public override void refresh()
    {
        lPercent.text = "534/644";

        showRewardAs(0, 534 * btnID);
        btnClaim.SetActive(false);
    }

    public override void onClickedButton()
    {
        notifyParentWithId();
    }

    public override void onShowTooltip()
    {
    }

    private void hideRewards()
    {
        // Slots that are null or lack a game object are skipped, and a null array is ignored
        // entirely.
        if (rewards == null) return;
        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i] != null && rewards[i].gameObject != null)
            {
                rewards[i].gameObject.SetActive(false);
            }
        }
    }

    private void showRewardAs(int pos, long value)
    {
        if (rewards == null) return;
        // Only a null array is guarded here; pos must be a valid index into rewards.
        rewards[pos].gameObject.SetActive(true);
        rewards[pos].initAs(GameIds.Ico_Coins, value);
    }
}

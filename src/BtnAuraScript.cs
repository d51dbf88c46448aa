using UnityEngine;

/// <summary>
/// One active aura or shield (GameIds 200..249) with the number of charges left.
/// </summary>
public class BtnAuraScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lCount;

    protected override void initButton()
    {
        refresh();
    }

    /// <summary>
    /// The grid reuses slots for other auras (refreshAs), so the icon is set again with the count.
    /// </summary>
    public override void refresh()
    {
        icoSprite.sprite2D = GlobalSprites.factory().getActionItem(btnID);
        lCount.text = "" + PlayerController.get().getAura((GameIds)btnID);
    }
}

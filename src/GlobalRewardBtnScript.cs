using UnityEngine;

/// <summary>
/// One reward item of GlobalRewardAchieveGUI: the amount given and its currency icon.
/// </summary>
public class GlobalRewardBtnScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lValue;
    public RapidShowScript showScript;

    private long valueToShow = 0;
    private Sprite spriteToShow = null;

    protected override void initButton()
    {
        lValue.text = "+" + GUtils.formatMoney(valueToShow);
        icoSprite.sprite2D = spriteToShow;
    }

    public override void refresh()
    {
        initButton();
    }

    public void attachValues(long value, Sprite icon)
    {
        valueToShow = value;
        spriteToShow = icon;
        initButton();
    }

    /// <summary>
    /// Reveals the item with a fade, restarting the show animation from its start.
    /// </summary>
    public void showButton()
    {
        gameObject.SetActive(true);
        showScript.reset();
        showScript.playFadeIn(null);
    }
}

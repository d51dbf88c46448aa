using UnityEngine;

/// <summary>
/// One compass mode of NavigationGUI; position n switches the compass to CompasType n + 1.
/// </summary>
public class BtnNavigationScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public GameObject icoActive;

    protected override void initButton()
    {
        icoSprite.sprite2D = GlobalSprites.factory().getNavigation(btnID);
        refresh();
    }

    /// <summary>
    /// Marks the mode the compass is searching with right now.
    /// </summary>
    public override void refresh()
    {
        bool isActive = PlayerController.world() != null && PlayerController.world().compasType == (CompasType)(btnID + 1);
        icoActive.SetActive(isActive);
    }

    public override void onClickedButton()
    {
        // Action 10 tells NavigationGUI to turn the compass on for this button.
        notifyParentWithId(10);
    }
}

/// <summary>
/// Index into ShopButtonsScript.buttons.
/// </summary>
public enum ShopButtons
{
    BuildBase = 0,
    EnterBase = 1
}

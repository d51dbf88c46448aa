/// <summary>
/// Tab positions of the in-game base shop (Panels/Game/ShopUI).
/// </summary>
public static class ShopGuiTabByID
{
    public const int TAB_REPAIR_FUEL_SELL = 0;
    public const int TAB_DIGGERS_BASIC = 1;
}

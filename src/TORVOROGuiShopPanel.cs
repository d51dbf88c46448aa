/// <summary>
/// Shop panel: its tabs are the shop pages and its delegate hears when the shop closes.
/// </summary>
public class TORVOROGuiShopPanel : TORVOROGuiPanelInterface
{
}

/// <summary>
/// List panel whose items scroll sideways.
/// </summary>
public class TORVOROHorizontalGridGuiPanelInterface : TORVOROScrollGridGuiPanelInterface
{
}

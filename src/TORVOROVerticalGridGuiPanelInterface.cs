/// <summary>
/// List panel whose items scroll up and down.
/// </summary>
public class TORVOROVerticalGridGuiPanelInterface : TORVOROScrollGridGuiPanelInterface
{
}

/// <summary>
/// The grid panel of the Rapid family: the same cloned-item grid as its base, for panels built with
/// the newer prefabs.
/// </summary>
public class RapidGridPanel : TORVOROGridGuiPanelInterface
{
}

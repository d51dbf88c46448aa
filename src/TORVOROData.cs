/// <summary>
/// The game's global data (GLOBAL rows of the data file), reached through TORVORO.data() and
/// handed to every panel's onAwake.
/// </summary>
public class TORVOROData : TORVOROInterfaceData
{
}

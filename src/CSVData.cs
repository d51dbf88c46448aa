/// <summary>
/// Section of the data file the CSV loader is reading.
/// </summary>
public enum CSVData
{
    None,
    Global,
    Actions,
    Diggers,
    Rewards,
    Daily,
    WorldTypes
}

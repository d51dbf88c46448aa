/// <summary>
/// Pairs a map data type, defaulting to 249, with a mineral flag.
/// </summary>
public class RandomizerSmallData
{
    public bool isMineral;
    public int typeOfDataForMap = 249;
}

/// <summary>
/// Digger ids (column index in the DIGGER data); STANDARD is the one unlocked from the start.
/// </summary>
public static class DiggerTypes
{
    public const int COBRA_H5000_QualityRock = 1;
    public const int STANDARD = 4;
}

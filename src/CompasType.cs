/// <summary>
/// Navigation target of the compass; 1..6 follow the NavigationGUI buttons (button id + 1).
/// </summary>
public enum CompasType : byte
{
    compasNone = 0,
    compasBuildBase = 1,
    compasFindNearBase = 2,
    compasTeleport = 3,
    compasFindTreasure = 4,
    compasFindGems = 5,
    compasFindPuzzle = 6
}

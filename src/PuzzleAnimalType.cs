/// <summary>
/// The three puzzle animals; the value indexes GameData.NumberOfAnimalParts and "Bones/animal_&lt;n&gt;".
/// </summary>
public enum PuzzleAnimalType : byte
{
    PuzzleMamut = 0,
    PuzzleRhino = 1,
    PuzzleSabertooth = 2
}

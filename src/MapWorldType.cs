/// <summary>
/// Map layout of a run, stored as a byte in SaveWorld; Normal is the 100 x 1000 map.
/// </summary>
public enum MapWorldType : byte
{
    Normal = 0
}

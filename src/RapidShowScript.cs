/// <summary>
/// The show effects under the Rapid name used by the newer prefabs.
/// </summary>
public class RapidShowScript : TORVOROShowScript
{
}

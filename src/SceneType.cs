/// <summary>
/// Build indices of the additive world scenes attached by the game (2) and map (3) scenes.
/// </summary>
public static class SceneType
{
    public const int GAME_ICE = 4;
    public const int GAME_MAP_ICE = 5;
}

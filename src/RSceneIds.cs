/// <summary>
/// Build indices of the main scenes.
/// </summary>
public static class RSceneIds
{
    public const int CITY = 1;
    public const int GAME = 2;
}

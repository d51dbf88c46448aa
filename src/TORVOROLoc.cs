/// <summary>
/// Short name for TORVOROLocalization.Get.
/// </summary>
public static class TORVOROLoc
{
    public static string Get(string key)
    {
        return TORVOROLocalization.Get(key);
    }
}

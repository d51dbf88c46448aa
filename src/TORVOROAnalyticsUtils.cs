/// <summary>
/// Analytics events. No analytics service is linked, so each event is logged (name = value).
/// </summary>
public static class TORVOROAnalyticsUtils
{
    public static void onClickEvent(string name, string value)
    {
        TORVOROBaseAbstract.d("Analytics: " + name + " = " + value);
    }
}

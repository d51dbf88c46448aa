using System.Collections.Generic;

/// <summary>
/// Analytics events. No analytics service is linked, so each event is logged and kept in the
/// session's list (name=value).
/// </summary>
public static class TORVOROAnalyticsUtils
{
    private static readonly List<string> events = new List<string>();

    public static void onClickEvent(string name, string value)
    {
        TORVOROBaseAbstract.d("Analytics: " + name + " = " + value);
        lock (events)
        {
            events.Add(name + "=" + value);
        }
    }

    public static string[] getEvents()
    {
        lock (events)
        {
            return events.ToArray();
        }
    }
}

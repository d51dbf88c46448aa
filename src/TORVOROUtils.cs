using System;
using UnityEngine;

/// <summary>
/// Wall-clock times counted from the Unix epoch, and small UI helpers.
/// </summary>
public static class TORVOROUtils
{
    public static long getTimeInMiliseconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static long getTimeInSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Seconds since the epoch fit an int until 2038, which is what PlayerPrefs can hold.
    /// </summary>
    public static int getTimeInSecondsAsInt()
    {
        return (int)getTimeInSeconds();
    }

    public static long getTimeInMinutes()
    {
        return getTimeInSeconds() / 60;
    }

    /// <summary>
    /// Scrolls the view back to its start now and once more on the next frame, after the grid
    /// inside it has been repositioned.
    /// </summary>
    public static void resetScrollView(MonoBehaviour owner, UIScrollView view)
    {
        if (view == null)
        {
            return;
        }
        view.ResetPosition();
        TORVOROThread.onPostStart(owner, 0, () =>
        {
            if (view != null)
            {
                view.ResetPosition();
            }
        });
    }
}

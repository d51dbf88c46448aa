using System;

/// <summary>
/// The saved player config the framework knows about; the game's config derives from it. Dates
/// are local calendar days counted from 2000-01-01, so the daily reward comes back at midnight.
/// </summary>
[Serializable]
public class TORVOROSavableGameConfig : TORVOROSavable
{
    /// <summary>
    /// The rate dialog is offered from this launch on...
    /// </summary>
    public const int rateDialogMinLaunches = 3;
    /// <summary>
    /// ...and then again only after this many days.
    /// </summary>
    public const int rateDialogDaysBetween = 3;

    public string userID = string.Empty;
    public bool wasRateClicked = false;
    public int launchCount = 0;
    public long lastDailyRewardDay = -1;
    public long lastRateDialogDay = -1;

    public static long today()
    {
        return (long)(DateTime.Now.Date - new DateTime(2000, 1, 1)).TotalDays;
    }

    /// <summary>
    /// Called on every launch: counts the launch (the rate dialog waits for a few).
    /// </summary>
    public void recountGameConfigTimes()
    {
        launchCount++;
    }

    /// <summary>
    /// True once per calendar day, until updateDailyRewardLastDate records today's reward.
    /// </summary>
    public bool canShowDailyRewardDialog()
    {
        return lastDailyRewardDay != today();
    }

    public void updateDailyRewardLastDate()
    {
        lastDailyRewardDay = today();
    }

    /// <summary>
    /// Never after the player rated; otherwise from the third launch on, at most every three days.
    /// </summary>
    public bool canShowRateDialog()
    {
        if (wasRateClicked || launchCount < rateDialogMinLaunches)
        {
            return false;
        }
        return lastRateDialogDay < 0 || today() - lastRateDialogDay >= rateDialogDaysBetween;
    }

    public void updateLastShowRateDialogDate()
    {
        lastRateDialogDay = today();
    }
}

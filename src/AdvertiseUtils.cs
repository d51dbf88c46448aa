/*
 * Rate-limits two kinds of ads with counters kept in PlayerPrefs as "period|count" strings:
 * resquLife allows three per clock hour and rewardsDaily allows five per day. Each canShow method
 * writes a fresh record when the stored period differs from the current one. Each increment method
 * adds one to the record, so a show is counted only when an increment method is called.
 */
using System;
using UnityEngine;

public class AdvertiseUtils
{
	// ---------------------------------------------
	// RESQU LIFE
	// ---------------------------------------------
	private static int	rightNowHour()
	{
		// This counts whole hours from DateTime's zero tick in local time, so the period changes
		// at each local hour boundary.
		return((int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour));
	}

	private static bool	isTheSameHour(int toCheck)
	{
		if (rightNowHour() == toCheck)
			return (true);
		return(false);
	}

	public static bool	canShowSaveLifeAds()
	{
		// Non-release builds skip the limit and leave the stored record untouched.
		if (!TORVOROConst.isRelease)
			return(true);
		var	saveData = PlayerPrefs.GetString("resquLife", "0|0").Split(new char[] {'|'});
		var	times = int.Parse(saveData[1]);
		var	hour = int.Parse(saveData[0]);
		if (!isTheSameHour(hour))
		{
			hour = rightNowHour();
			times = 0;
			PlayerPrefs.SetString("resquLife", string.Empty + hour + "|" + times);
			PlayerPrefs.Save();
			return(true);
		}
		if (times >= 3)
			return(false);
		return(true);
	}

	public static void	incrementSaveLifeAds()
	{
		var	saveData = PlayerPrefs.GetString("resquLife", "0|0").Split(new char[] {'|'});
		var	times = int.Parse(saveData[1]);
		var	hour = int.Parse(saveData[0]);
		if (!isTheSameHour(hour))
		{
			hour = rightNowHour();
			// A stale record restarts at 1 because this call is itself the first show of the new
			// hour.
			times = 1;
		}
		else
		{
			times++;
		}
		PlayerPrefs.SetString("resquLife", string.Empty + hour + "|" + times);
		PlayerPrefs.Save();
	}

	// ---------------------------------------------
	// REWARDS
	// ---------------------------------------------
	private static int	todayDay()
	{
		return((int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay));
	}

	private static bool	isToday(int toCheck)
	{
		if (todayDay() == toCheck)
			return(true);
		return(false);
	}

	public static bool	canShowRewardsAds()
	{
		var	saveData = PlayerPrefs.GetString("rewardsDaily", "0|0").Split(new char[] {'|'});
		var	times = int.Parse(saveData[1]);
		var	day = int.Parse(saveData[0]);
		if (!isToday(day))
		{
			day = todayDay();
			times = 0;
			PlayerPrefs.SetString("rewardsDaily", string.Empty + day + "|" + times);
			PlayerPrefs.Save();
			return(true);
		}
		// Within the same day, five recorded shows block further ones; a stored "today|5" returns
		// false until the day changes.
		if (times >= 5)
			return(false);
		return(true);
	}

	public static void	incrementRewardsAds()
	{
		var	saveData = PlayerPrefs.GetString("rewardsDaily", "0|0").Split(new char[] {'|'});
		var	times = int.Parse(saveData[1]);
		var	day = int.Parse(saveData[0]);
		if (!isToday(day))
		{
			day = todayDay();
			times = 1;
		}
		else
		{
			times++;
		}
		PlayerPrefs.SetString("rewardsDaily", string.Empty + day + "|" + times);
		PlayerPrefs.Save();
	}
}

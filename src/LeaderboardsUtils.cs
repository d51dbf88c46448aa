using System;
using UnityEngine;

public class LeaderboardsUtils
{
	/// <summary>
	/// The stamp is stored as a float and truncated back to whole minutes; missing key yields 0, so
	/// the first call always passes the check.
	/// </summary>
	private static long getLastLeaderboardsUpdateInMinutes()
	{
		return (long)PlayerPrefs.GetFloat("getLastLeaderboardsUpdateInMinutes", 0f);
	}

	private static bool canUpdateLeaderboards()
	{
		long num = LeaderboardsUtils.getLastLeaderboardsUpdateInMinutes();
		long timeInMinutes = TORVOROUtils.getTimeInMinutes();
		long num2 = timeInMinutes - num;
		TORVOROBaseAbstract.i("Last leaderboards update time in m: " + num2);
		// A gap of exactly five minutes or less is skipped; the stamp is only written when an
		// update goes ahead.
		if (num2 <= 5L)
		{
			TORVOROBaseAbstract.i("Skip leaderboards updates");
			return false;
		}
		PlayerPrefs.SetFloat("getLastLeaderboardsUpdateInMinutes", (float)timeInMinutes);
		PlayerPrefs.Save();
		return true;
	}

	public static void update()
	{
		if (!LeaderboardsUtils.canUpdateLeaderboards())
		{
			return;
		}
		TORVOROBaseAbstract.i("Updating leaderboards...");
		TORVOROBaseAbstract.d("Leaderboards sending " + GameCenter.skiLeaderboardsTable[0] + "...");
		// Scores are sent one at a time, each from the previous callback: experience, then index 2
		// with diamonds, then index 1 with minerals.
		GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[0], (long)GC.game().userExp, delegate(object returnData1)
		{
			TORVOROBaseAbstract.d("Leaderboards sending " + GameCenter.skiLeaderboardsTable[2] + "...");
			GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[2], (long)GC.game().diamonds, delegate(object returnData2)
			{
				TORVOROBaseAbstract.d("Leaderboards sending " + GameCenter.skiLeaderboardsTable[1] + "...");
				GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[1], (long)GC.game().foundMinerals, delegate(object returnData3)
				{
					TORVOROBaseAbstract.i("Finished sending all leaderboards");
				});
			});
		});
	}

	public LeaderboardsUtils()
	{
	}
}

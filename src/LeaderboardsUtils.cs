/*
 * Throttles and sends three player scores to leaderboards. update first asks
 * canUpdateLeaderboards, which compares the current minute count with a time kept in PlayerPrefs
 * and saves the new time whenever it allows an update. Experience, diamonds and found minerals are
 * then sent in turn, each send starting inside the callback of the previous one.
 */
using System;
using UnityEngine;

public class LeaderboardsUtils
{
	private static long getLastLeaderboardsUpdateInMinutes()
	{
		return (long)PlayerPrefs.GetFloat("getLastLeaderboardsUpdateInMinutes", 0f);
	}

	private static bool canUpdateLeaderboards()
	{
		long lastUpdateInMinutes = LeaderboardsUtils.getLastLeaderboardsUpdateInMinutes();
		long timeInMinutes = TORVOROUtils.getTimeInMinutes();
		long elapsedMinutes = timeInMinutes - lastUpdateInMinutes;
		TORVOROBaseAbstract.i("Last leaderboards update time in m: " + elapsedMinutes);
		// An elapsed time of five minutes or less skips the update: stored 100 with now 104 skips,
		// while now 106 passes.
		if (elapsedMinutes <= 5)
		{
			TORVOROBaseAbstract.i("Skip leaderboards updates");
			return false;
		}
		PlayerPrefs.SetFloat("getLastLeaderboardsUpdateInMinutes", timeInMinutes);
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
		GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[0], GC.game().userExp, delegate(object expResult)
		{
			TORVOROBaseAbstract.d("Leaderboards sending " + GameCenter.skiLeaderboardsTable[2] + "...");
			GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[2], GC.game().diamonds, delegate(object diamondsResult)
			{
				TORVOROBaseAbstract.d("Leaderboards sending " + GameCenter.skiLeaderboardsTable[1] + "...");
				GC.get().submitScoreFor(GameCenter.skiLeaderboardsTable[1], GC.game().foundMinerals, delegate(object mineralsResult)
				{
					TORVOROBaseAbstract.i("Finished sending all leaderboards");
				});
			});
		});
	}
}

/*
 * Reuses the daily reward panel's show, pick and close flow, but rolls its three rewards from
 * GameData.randomGlobalData instead of randomGameData, each with its own roll from 0 to 999.
 */
using UnityEngine;

public class GlobalDailyRewardGUI : DailyRewardGUI
{
    protected override void randomRewards()
    {
        rewardsTypes = new RandomRewardsData[3];
        int rewardRandomValue = 0;

        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[0] = getRandommedRewards(GameData.randomGlobalData, rewardRandomValue);

        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[1] = getRandommedRewards(GameData.randomGlobalData, rewardRandomValue);

        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[2] = getRandommedRewards(GameData.randomGlobalData, rewardRandomValue);
    }
}

/*
 * Applies this game's rules for showing ads on top of TORVOROAds. Rewarded and forced ads always
 * start the ad-loading indicator and return false. Other ads return true, without loading, while
 * too few game sessions or too little time have passed since the last ad. Closing an ad stops the
 * indicator.
 */
using UnityEngine;

public class GameAds : TORVOROAds
{
    protected override void onAwake()
    {
        //nothing now
    }

    protected override bool onPreOpenAds(bool isForceShow, bool isReward)
    {
        if(isReward)
        {
            TORVORO.instance().startLoadingADS();
            return false;
        }

        TORVOROBaseAbstract.d(">> GAME PLAYS: " + gameSessions);
        if (!isForceShow)
        {
            if (gameSessions < TORVOROConst.gameSessionToNextAds)
            {
                return true;
            }
            if (getTimeInMsSinceLastShow() < TORVOROConst.timeBetweenAdsInMs)
            {
                return true;
            }
        }

        TORVORO.instance().startLoadingADS();
        return false;
    }

    protected override void onCloseAds()
    {
        TORVORO.instance().stopLoadingADS();
    }

    public void onClickClosedAds()
    {
        closeAdsAndCallDelegates();
    }

    /// <summary>
    /// Casts the shared base instance, so it requires the registered ads object to be a GameAds.
    /// </summary>
    public static GameAds get()
    {
        return (GameAds)TORVOROAds._ads;
    }
}

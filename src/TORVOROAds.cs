using System;
using EasyMobile;
using UnityEngine;

/// <summary>
/// The game's advert gate over the ad service. Normal (interstitial) ads are skipped when the
/// player removed ads or when onPreOpenAds says so; gameSessions counts the normal-ad chances
/// since the last shown ad, and the time of the last one is kept in PlayerPrefs. Whatever happens,
/// the waiting delegate is told: delegateEndAds after a normal ad, delegateEndRewardAds(watched)
/// after a rewarded one. Delegates stay set, so a later ad tells them again.
/// </summary>
public abstract class TORVOROAds : MonoBehaviour
{
    private const string prefsSessions = "TORVOROAdsSessions";
    private const string prefsLastShow = "TORVOROAdsLastShow";

    protected static TORVOROAds _ads;

    public AdsDelegateEndAds delegateEndAds;
    public DelegateOnFinishBuying delegateEndRewardAds;

    protected int gameSessions = 0;

    private bool isOpen = false;
    private bool openIsReward = false;
    private bool rewardWatched = false;

    protected virtual void onAwake()
    {
    }

    /// <summary>
    /// True skips the ad.
    /// </summary>
    protected virtual bool onPreOpenAds(bool isForceShow, bool isReward)
    {
        return false;
    }

    protected virtual void onCloseAds()
    {
    }

    void Awake()
    {
        if (_ads != null && _ads != this)
        {
            Destroy(gameObject);
            return;
        }
        _ads = this;
        DontDestroyOnLoad(gameObject);
        gameSessions = PlayerPrefs.GetInt(prefsSessions, 0);
        onAwake();
    }

    protected long getTimeInMsSinceLastShow()
    {
        long last;
        long.TryParse(PlayerPrefs.GetString(prefsLastShow, "0"), out last);
        return TORVOROUtils.getTimeInMiliseconds() - last;
    }

    public bool isAdsVisibleOrOpen()
    {
        return isOpen;
    }

    public bool isNormalAdsAvailable()
    {
        return !areAdsRemoved() && Advertising.IsInterstitialAdReady();
    }

    public bool isRewardAdsAvailable()
    {
        return Advertising.IsRewardedAdReady();
    }

    /// <summary>
    /// A normal ad at a natural break: counts a session, then shows only if the gates allow it.
    /// </summary>
    public void openNormalAds()
    {
        gameSessions++;
        PlayerPrefs.SetInt(prefsSessions, gameSessions);
        openAds(false, false);
    }

    /// <summary>
    /// A normal ad that ignores the session and time gates (still none when ads are removed).
    /// </summary>
    public void forceOpenNormalAds()
    {
        openAds(true, false);
    }

    public void openRewardAds()
    {
        openAds(true, true);
    }

    private void openAds(bool isForceShow, bool isReward)
    {
        openIsReward = isReward;
        rewardWatched = false;
        bool available = isReward ? isRewardAdsAvailable() : isNormalAdsAvailable();
        if (!available || onPreOpenAds(isForceShow, isReward))
        {
            TORVOROBaseAbstract.d("Ad skipped (reward: " + isReward + ")");
            callDelegates();
            return;
        }
        isOpen = true;
        if (isReward)
        {
            Advertising.ShowRewardedAd(watched =>
            {
                rewardWatched = watched;
                closeAdsAndCallDelegates();
            });
            return;
        }
        gameSessions = 0;
        PlayerPrefs.SetInt(prefsSessions, 0);
        PlayerPrefs.SetString(prefsLastShow, string.Empty + TORVOROUtils.getTimeInMiliseconds());
        PlayerPrefs.Save();
        Advertising.ShowInterstitialAd(closeAdsAndCallDelegates);
    }

    /// <summary>
    /// Closes the open ad and tells the waiting delegate.
    /// </summary>
    protected void closeAdsAndCallDelegates()
    {
        isOpen = false;
        onCloseAds();
        callDelegates();
    }

    private void callDelegates()
    {
        if (openIsReward)
        {
            DelegateOnFinishBuying onReward = delegateEndRewardAds;
            if (onReward != null)
            {
                onReward(rewardWatched);
            }
            return;
        }
        AdsDelegateEndAds onEnd = delegateEndAds;
        if (onEnd != null)
        {
            onEnd();
        }
    }

    private static bool areAdsRemoved()
    {
        return TORVORO.instance() != null && TORVORO.instance().areAdsRemoved();
    }
}

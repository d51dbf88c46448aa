// Stand-in for EasyMobile.Advertising (Easy Mobile ads plugin, not rebuilt): ads are always ready; a shown
// rewarded ad counts as watched (callback true), an interstitial closes at once and is counted.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        public static int ShownInterstitial;

        public static bool IsRewardedAdReady()
        {
            return true;
        }

        public static bool IsInterstitialAdReady()
        {
            return true;
        }

        public static void ShowRewardedAd(Action<bool> completed)
        {
            if (completed != null)
            {
                completed(true);
            }
        }

        public static void ShowInterstitialAd(Action closed)
        {
            ShownInterstitial++;
            if (closed != null)
            {
                closed();
            }
        }
    }
}

// Stand-in for EasyMobile.InAppPurchasing (Easy Mobile billing plugin, not rebuilt): no store exists, so a
// purchase answers unpaid unless a test sets TestAnswerPaid; restores find nothing, nothing is owned.
using System;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        /// <summary>Set only by tests: makes Purchase answer paid.</summary>
        public static bool TestAnswerPaid;

        public static void Purchase(string productId, Action<bool> done)
        {
            if (done != null)
            {
                done(TestAnswerPaid);
            }
        }

        /// <summary>No store prices are known: always "".</summary>
        public static string GetPriceString(string productId)
        {
            return "";
        }

        public static void RestorePurchases(Action<bool> done)
        {
            if (done != null)
            {
                done(false);
            }
        }

        public static bool IsProductOwned(string id)
        {
            return false;
        }
    }
}

// Stand-in for Prime31's plug-ins: Google Play billing (GoogleIAB, GoogleIABManager), Play Games
// sign-in, leaderboards and achievements (PlayGameServices, GPGManager), Facebook (FacebookCombo)
// and P31Prefs. Billing is supported and knows the products asked for, but no price, and every
// purchase answers unpaid. Only test code can switch it to paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public enum GooglePurchaseState { Purchased }
        public string productId;
        public GooglePurchaseState purchaseState;
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
    }

    public static class GoogleIAB
    {
        /// <summary>Paid purchases are for tests alone: nothing outside them can set this.</summary>
        internal static bool paid;
        internal static readonly List<string> owned = new List<string>();

        /// <summary>
        /// Billing is reported supported at once, inside init and whatever the key, where the
        /// plug-in answers through its events only after asking the device.
        /// </summary>
        public static void init(string publicKey) { GoogleIABManager.RaiseBillingSupported(); }

        public static void queryInventory(string[] skus)
        {
            List<GooglePurchase> purchases = new List<GooglePurchase>();
            List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
            foreach (string sku in skus)
            {
                infos.Add(new GoogleSkuInfo { productId = sku, price = "" });
                if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
            }
            // The inventory event fires before queryInventory returns, and a product counts as
            // owned only if purchaseProduct bought it in this run and it has not been consumed
            // since.
            GoogleIABManager.RaiseInventory(purchases, infos);
        }

        public static void purchaseProduct(string sku)
        {
            Engine.Out.WriteLine("Billing: purchase " + sku + (paid ? ": paid" : ": unpaid"));
            if (!paid) { GoogleIABManager.RaisePurchaseFailed("unpaid", 1); return; }
            owned.Add(sku);
            GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
        }

        public static void consumeProduct(string sku)
        {
            if (!owned.Remove(sku)) { GoogleIABManager.RaiseConsumeFailed("not owned: " + sku); return; }
            GoogleIABManager.RaiseConsumed(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
        internal static void RaiseInventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
        internal static void RaisePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
        internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
        internal static void RaiseConsumed(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
        internal static void RaiseConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
    }

    public static class GPGManager
    {
        public static event Action<string> authenticationFailedEvent;
        public static event Action userSignedOutEvent;
        internal static void RaiseSignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }
    }

    public static class PlayGameServices
    {
        static bool signedIn;
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        internal static readonly List<string> achievements = new List<string>();

        public static void authenticate() { signedIn = true; Engine.Out.WriteLine("Play Games: signed in"); }
        public static void attemptSilentAuthentication() { authenticate(); }
        public static bool isSignedIn() { return signedIn; }

        public static void signOut()
        {
            signedIn = false;
            Engine.Out.WriteLine("Play Games: signed out");
            GPGManager.RaiseSignedOut();
        }

        public static void submitScore(string leaderboardId, long score, string scoreTag)
        {
            // Each submission replaces the kept score, even with a lower one, and the tag is
            // dropped; Play Games leaderboards keep a player's best score.
            scores[leaderboardId] = score;
            Engine.Out.WriteLine("Play Games: score " + score + " on " + leaderboardId);
        }

        public static void showLeaderboards()
        {
            Engine.Out.WriteLine("Play Games: leaderboards");
            foreach (KeyValuePair<string, long> s in scores) Engine.Out.WriteLine("  " + s.Key + ": " + s.Value);
        }

        public static void showAchievements()
        {
            Engine.Out.WriteLine("Play Games: achievements");
            foreach (string a in achievements) Engine.Out.WriteLine("  " + a);
        }

        /// <summary>
        /// The notification flag is ignored.
        /// </summary>
        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
            Engine.Out.WriteLine("Play Games: achievement unlocked " + achievementId);
        }
    }

    public static class FacebookCombo
    {
        public static void init() { }

        public static void logEvent(string eventName, Dictionary<string, object> parameters)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> p in parameters) pairs.Add(p.Key + "=" + p.Value);
            Engine.Out.WriteLine("Facebook: " + eventName + " " + string.Join(",", pairs));
        }
    }

    public static class P31Prefs
    {
        public static void removeAll() { PlayerPrefs.DeleteAll(); }
    }
}

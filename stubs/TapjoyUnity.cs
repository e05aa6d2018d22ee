// Stand-in for the Tapjoy SDK (TapjoyUnity): Connect succeeds; the currency balance is what this
// stand-in holds (0: no offers are completed here); spending lowers it and answers; placements are
// requested and shown, but hold no content.
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
        public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);

        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
        public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse;

        internal static int balance;
        static bool connected;

        public static bool IsConnected { get { return connected; } }

        /// <summary>
        /// Connect raises OnConnectSuccess within the call, with no server contact.
        /// </summary>
        public static void Connect()
        {
            connected = true;
            if (OnConnectSuccess != null) OnConnectSuccess();
        }

        public static void GetCurrencyBalance()
        {
            if (connected && OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse("Gems", balance);
        }

        public static void SpendCurrency(int amount)
        {
            // Too large a spend, or one made before Connect, gets no answer here; the SDK raises a
            // failure event instead.
            if (!connected || amount > balance) return;
            balance -= amount;
            if (OnSpendCurrencyResponse != null) OnSpendCurrencyResponse("Gems", balance);
        }
    }

    public class TJPlacement
    {
        string name;

        public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement { name = placementName }; }
        public bool IsContentReady() { return false; }
        public void RequestContent() { }
        public void ShowContent() { Engine.Out.WriteLine("Tapjoy: " + name + " has no content"); }
    }

    public class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return null; }
    }
}

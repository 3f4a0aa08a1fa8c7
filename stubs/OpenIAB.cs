// Stand-in for OpenIAB (OnePF, OpenIABEventManager), the in-app billing plug-in, which can't be
// had here. There is no store behind it: it answers unpaid. A purchase raises
// purchaseFailedEvent and a restore raises restoreFailedEvent; only a test's own call raises a
// success, through RaisePurchaseSucceeded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB_iOS { public const string STORE = "appstore"; }

    public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }

    public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

    public class Options
    {
        public bool checkInventory = true;
        public string[] prefferedStoreNames = new string[0];
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class Purchase
    {
        public string Sku;
    }

    public static class OpenIAB
    {
        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void init(Options options) { Debug.Log("[billing] no store here: purchases fail"); }

        public static void purchaseProduct(string sku)
        {
            Debug.Log($"[billing] purchase of {sku} refused");
            OpenIABEventManager.RaisePurchaseFailed(-1, "billing unavailable");
        }

        public static void restoreTransactions()
        {
            Debug.Log("[billing] restore refused");
            OpenIABEventManager.RaiseRestoreFailed("billing unavailable");
        }

        public static void unbindService() { }
    }
}

public static class OpenIABEventManager
{
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<string> transactionRestoredEvent;
    public static event Action<string> restoreFailedEvent;

    /// <summary>For a test's own call only; the stand-in's store never pays.</summary>
    public static void RaisePurchaseSucceeded(OnePF.Purchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }

    internal static void RaisePurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }

    internal static void RaiseRestoreFailed(string message) { restoreFailedEvent?.Invoke(message); }
}

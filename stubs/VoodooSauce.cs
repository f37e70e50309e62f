// Stand-in for the VoodooSauce SDK (ads, store, analytics, A/B cohorts, GDPR, cross promotion): prints each call; the store answers unpaid.
using System;
using UnityEngine.Purchasing;

public interface IPurchaseDelegate
{
    void OnInitializeSuccess();
    void OnInitializeFailure(InitializationFailureReason reason);
    void OnPurchaseComplete(string productId);
    void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}

public static class VoodooSauce
{
    static IPurchaseDelegate purchaseDelegate;

    // Only a test's own call sets this: the store then pays for the next purchase.
    public static bool paysNextPurchaseForTest;

    static void Say(string line) { Console.WriteLine("VoodooSauce: " + line); }

    public static void RegisterPurchaseDelegate(IPurchaseDelegate handler) { purchaseDelegate = handler; }

    public static void Purchase(string productId)
    {
        Say("purchase " + productId);
        if (paysNextPurchaseForTest)
        {
            paysNextPurchaseForTest = false;
            purchaseDelegate?.OnPurchaseComplete(productId);
        }
        else
        {
            Say("purchase of " + productId + " failed: not paid");
            purchaseDelegate?.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
        }
    }

    public static void RestorePurchases() { Say("restore purchases: nothing to restore"); }
    public static void EnablePremium() { Say("premium enabled"); }
    public static void ShowBanner(Action onShown) { Say("show banner"); }
    public static void HideBanner() { Say("hide banner"); }
    public static void OnGameStarted() { Say("game started"); }
    public static void OnGameFinished(bool levelComplete, float score) { Say("game finished, complete " + levelComplete + ", score " + score); }
    public static string GetPlayerCohort() { return Environment.GetEnvironmentVariable("VOODOO_COHORT") ?? ""; }
    /// <summary>
    /// Always true in this stub; in the SDK it depends on whether a video has loaded.
    /// </summary>
    public static bool IsRewardedVideoAvailable() { return true; }

    public static void ShowInterstitial(Action onClosed)
    {
        Say("interstitial shown and closed");
        onClosed?.Invoke();
    }

    // Only a test's own call sets this: the player then closes the next rewarded video before its end.
    public static bool closesNextVideoEarlyForTest;

    public static void ShowRewardedVideo(Action<bool> onClosed)
    {
        bool watched = !closesNextVideoEarlyForTest;
        closesNextVideoEarlyForTest = false;
        Say(watched ? "rewarded video watched" : "rewarded video closed early");
        onClosed?.Invoke(watched);
    }

    public static void ShowCrossPromo(Action<object> onShown = null, Action onClosed = null) { Say("show cross promo"); onShown?.Invoke(null); }
    public static void HideCrossPromo() { Say("hide cross promo"); }

    public static void RequestGdprApplicability(Action<bool> callback)
    {
        callback(Environment.GetEnvironmentVariable("VOODOO_GDPR") == "1");
    }

    public static void ShowGDPRSettings(Action onClosed) { Say("GDPR settings shown"); }
}

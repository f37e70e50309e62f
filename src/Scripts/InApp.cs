/*
 * Routes in-app purchases through VoodooSauce. Awake stores the instance and registers it as the
 * purchase delegate, the Buy methods request products whose ids come from Main, and
 * OnPurchaseComplete applies whichever product was bought.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InApp : MonoBehaviour,IPurchaseDelegate {

    public static InApp Instance;
    public LivesBar livesBar;
    public ReviveButton reviveButton;

    void Awake() {
       Instance =this;
        VoodooSauce.RegisterPurchaseDelegate(this);

    }

    public void BuyLives() {
        VoodooSauce.Purchase(Main.buylifes);
    }

    public void BuyNoAds() {
        VoodooSauce.Purchase(Main.noads);
    }

    public void OnInitializeSuccess() {
    }

    public void OnInitializeFailure(InitializationFailureReason reason) {
    }

    /// <summary>
    /// Product ids other than these two are ignored. Buying lives adds 10 and refreshes both lives
    /// displays, so livesBar and reviveButton must be assigned.
    /// </summary>
    public void OnPurchaseComplete(string productId) {
        if(productId == Main.noads) {
            VoodooSauce.EnablePremium();
            VoodooSauce.HideBanner();
        } else if(productId == Main.buylifes) {
            Main.lives += 10;
            livesBar.UpdateLives();
            reviveButton.UpdateLives();
        }
    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason) {
    }
}

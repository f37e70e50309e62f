/*
 * Sets up the end-of-game panel each time it is enabled. It shows the best score and offers a
 * revive only when a rewarded video is ready and the player has not revived yet. For one player
 * cohort it swaps Retry for Skip on finished levels that are a multiple of 3. Retry shows an
 * interstitial and returns to the menu, Skip shows a video ad and counts the level as won, and
 * ReviveSucceed hands control back to gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class EndGameUI : MonoBehaviour
{
    public TextMeshProUGUI scoreBestLabel;
    public ReviveButton reviveButton;
    public GameObject retryButton;
    public GameObject skipButton;

    bool showRevive;

    void OnEnable()
    {
        transform.Find("Revive").gameObject.SetActive(false);
        scoreBestLabel.text = Main.scoreBest.ToCurrency();

        showRevive = VoodooSauce.IsRewardedVideoAvailable() && !GameStats.revived;
        reviveButton.gameObject.SetActive(showRevive);

        if (VoodooSauce.GetPlayerCohort() == "Skip boss level" && Main.level % 3 == 0 && GameStats.isFinish)
        {
            skipButton.SetActive(true);
            retryButton.SetActive(false);
        }
        else
        {
            skipButton.SetActive(false);
            retryButton.SetActive(true);
        }
    }

    public void ReviveSucceed()
    {
        gameObject.SetActive(false);
        GamePlay.Instance.Revive();
    }
        

    public void Retry()
    {
        JavaInf.ShowInterstitialAd("INTER_AD_1");
        Debug.Log("system.out EndGameUI Retry ShowInterstitialAd INTER_AD_1............");
        UI.Instance.ShowMenu();
        GamePlay.Instance.Reset();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void Skip()
    {
        JavaInf.ShowVideoAd("VIDEO_AD_1");
        Debug.Log("system.out EndGameUI Retry ShowVideoAd VIDEO_AD_1...............");
        gameObject.SetActive(false);
        GamePlay.Instance.WinGame();
    }
}

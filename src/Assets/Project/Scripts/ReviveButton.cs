/*
 * A revive offer on the end-game screen. Each time it is enabled it refreshes the lives display
 * and restarts a 5-second radial countdown, and when the countdown runs out the watch button is
 * hidden. A revive comes from a successful rewarded video or from spending a stored life; either
 * path calls parent.ReviveSucceed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using TapticPlugin;

public class ReviveButton : MonoBehaviour
{
    public TextMeshProUGUI livesCount;
    public TextMeshProUGUI livesTitle;
    public GameObject watchButton;
    public GameObject buyButton;
    public EndGameUI parent;
    public Image radial;
    private Tweener toReviveTween;

    public void OnEnable()
    {
        UpdateLives();

        watchButton.SetActive(true);

        radial.DOKill(); // an earlier screen's countdown would hide this one's button
        radial.fillAmount = 1f;
        toReviveTween = radial.DOFillAmount(0f, 5f).SetEase(Ease.Linear).OnComplete(ReviveWatchInvalidate);
    }

    public void UpdateLives()
    {
        // With no lives the title shows "10" and the buy button appears; otherwise it shows "-1",
        // the cost of one revive.
        livesTitle.text = Main.lives == 0 ? "10" : "-1";
        livesCount.text = Main.lives.ToString();

        buyButton.SetActive(Main.lives == 0);
    }

    public void ReviveWatchInvalidate()
    {
        if (toReviveTween != null)
        {
            toReviveTween.Kill();
        }
        watchButton.SetActive(false);
    }

    public void ReviveWatch()
    {
        // Stopping the countdown first keeps it from hiding the button while the video plays.
        if (toReviveTween != null)
        {
            toReviveTween.Kill();
        }

        VoodooSauce.ShowRewardedVideo((bool success) =>
        {
            if (success)
            {
                parent.ReviveSucceed();
            } else
            {
                 watchButton.SetActive(false);
            }
        });
    }

    public void ReviveBuy()
    {
        Debug.Log("system.out ReviveButton ReviveBuy Main.lives............." + Main.lives);
        if (Main.lives == 0)
        {
            // With no lives, the purchase goes through InApp and no revive happens here.
            InApp.Instance.BuyLives();
        } else
        {
            Main.lives--;
            parent.ReviveSucceed();
        }

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }
}

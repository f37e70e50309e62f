/*
 * Handles the revive panel shown mid-game: its raycaster follows the panel's active state, and
 * each choice hides the panel at once and resumes play from an ad callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MidGameUI : MonoBehaviour
{
    public GameObject normalView;
    public GameObject abTestView;
    public GameObject watchButton;

    public Image radial;

    Tweener toWatchTween;

    public GraphicRaycaster raycaster;

    void OnEnable()
    {
        raycaster.enabled = true;
    }

    public void ReviveWatchInvalidate()
    {
        if (toWatchTween != null)
        {
            toWatchTween.Kill();
        }
        watchButton.SetActive(false);
    }

    void OnDisable()
    {
        raycaster.enabled = false;
    }

    public void Continue()
    {        
        VoodooSauce.ShowInterstitial(() =>
        {
            GamePlay.Instance.ContinuePlaying();
        });
        // The panel is hidden immediately, before the ad callback resumes play.
        gameObject.SetActive(false);
    }

    public void WatchRV()
    {
        if (toWatchTween != null)
        {
            toWatchTween.Kill();
        }

        // A successful rewarded view resumes through ContinuePlayingAdd5Balls, and an unsuccessful
        // one still resumes through plain ContinuePlaying.
        VoodooSauce.ShowRewardedVideo((success) =>
        {
            if (success)
            {
                GamePlay.Instance.ContinuePlayingAdd5Balls();                
            }
            else
            {
                GamePlay.Instance.ContinuePlaying();                
            }
        });
        gameObject.SetActive(false);
    }
}

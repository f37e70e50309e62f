/*
 * Sets up the main menu each time it is shown: it enables input, shows the best score and, after a
 * won game, plays a level-complete banner that hides the play button until the banner lands.
 * Whether the banner appears depends on the player's cohort and level. It also shows a
 * cross-promotion while the menu is up, and hides it, along with input, when the menu is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Lean.Localization;

public class MenuUI : MonoBehaviour
{
    public TextMeshProUGUI scoreBestLabel;

    public GameObject levelComplete;
    public GameObject playButton;
    public GameObject challengesButton;
    public GameObject leaderboardsButton;
    public GameObject settingsButton;
    public GameObject settingsBar;
    public GameObject swipeToStart;

    public GraphicRaycaster raycaster;

    void Start()
    {      
        leaderboardsButton.SetActive(false);
        transform.Find("Lives Button").gameObject.SetActive(false);
    }

    void OnEnable()
    {     
        challengesButton.SetActive(false);
        if(raycaster != null)
        {
            raycaster.enabled = true;
        }
        scoreBestLabel.text = Main.scoreBest.ToCurrency();

        playButton.SetActive(true);
        swipeToStart.SetActive(false);

        if (GameStats.state == State.Won)
        {
            // In this cohort the banner appears only on levels divisible by 100, such as level
            // 200, and the level is then advanced by one.
            if (VoodooSauce.GetPlayerCohort() == "Levels countdown")
            {
                if (Main.level % 100 == 0)
                {
                    Main.level++;
                    // Localization is turned off so it does not replace the fixed text set on the
                    // next line.
                    levelComplete.GetComponent<Lean.Localization.LeanLocalizedTextMeshPro>().enabled = false;
                    levelComplete.GetComponent<TextMeshProUGUI>().text = "YOU WON!";
                    levelComplete.SetActive(true);

                    // Finishing old tweens before resetting scale and position stops them from
                    // fighting the new animation.
                    levelComplete.transform.DOKill(true);
                    levelComplete.transform.localScale = Vector3.zero;
                    levelComplete.transform.DOScale(1f, 1f).SetEase(Ease.OutBack).SetDelay(0.5f);
                    playButton.SetActive(false);
                    levelComplete.transform.position = new Vector3(0, -0.1f, 100);
                    // The play button returns after the 0.5 s delay plus the 1 s move, about 1.5 s
                    // after the menu is enabled.
                    levelComplete.transform.DOMoveY(1.75f, 1f).SetDelay(0.5f).OnComplete(() =>
                    {
                        playButton.SetActive(true);
                    });
                }
                else
                {
                    levelComplete.SetActive(false);
                    playButton.SetActive(true);
                }
            }
            else
            {
                levelComplete.SetActive(true);

                levelComplete.transform.DOKill(true);
                levelComplete.transform.localScale = Vector3.zero;
                levelComplete.transform.DOScale(1f, 1f).SetEase(Ease.OutBack).SetDelay(0.5f);
                playButton.SetActive(false);
                levelComplete.transform.position = new Vector3(0, -0.1f, 100);
                levelComplete.transform.DOMoveY(1.75f, 1f).SetDelay(0.5f).OnComplete(() =>
                {
                    playButton.SetActive(true);
                });
            }
        }
        else
        {
            levelComplete.SetActive(false);
        }

        // If the menu was deactivated before this callback runs, the promo is hidden again, since
        // OnDisable's hide already happened.
        VoodooSauce.ShowCrossPromo((obj) => 
        {
            if(!gameObject.activeSelf)
            {
                VoodooSauce.HideCrossPromo();
            }
        });
    }

    void OnDisable()
    {
        if (raycaster != null)
        {
            raycaster.enabled = false;
        }
        VoodooSauce.HideCrossPromo();
    }

    /// <summary>
    /// Every menu button pairs its action with a click sound and a light haptic tap.
    /// </summary>
    public void Leaderboards()
    {
        Social.Active.ShowLeaderboardUI();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void Skins()
    {
        UI.Instance.ShowSkins();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void Challenges()
    {
        UI.Instance.ShowChallenges();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }
}

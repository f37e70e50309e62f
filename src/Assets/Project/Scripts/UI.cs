/*
 * Switches screens through the static Instance. It toggles the menu, skins, challenges and
 * end-game panels, turns both GraphicRaycasters off while gameplay runs and back on when a screen
 * needs input. Starting a round goes through Play, which after a win first shows an interstitial
 * and then continues in PlayAction from its callback. Start resets GamePlay and checks daily
 * rewards, so GamePlay.Instance must already be assigned by then.
 */
using UnityEngine;
using UnityEngine.UI;
using TapticPlugin;

public class UI : MonoBehaviour
{
    public static UI Instance;

    public GraphicRaycaster raycaster;
    public GraphicRaycaster crossraycaster;
    public GameObject menu;
    public GameObject skins;
    public GameObject challenges;
    public GameObject midGame;
    public GameObject endGame;
    public DailyRewards dailyRewards;

    void Awake()
    {
        // Assigned in Awake so other components can reach it from their own Start; a second UI
        // component would overwrite it.
        Instance = this;
    }

    void Start()
    {
        raycaster.enabled = true;
        crossraycaster.enabled = true;
        menu.SetActive(true);
        endGame.SetActive(false);

        GamePlay.Instance.Reset();
        dailyRewards.Check();
        VoodooSauce.ShowBanner(null);
    }

    public void Play()
    {
        if (GameStats.state == State.Won)
        {
            // PlayAction is passed as the callback, so the round starts only when the interstitial
            // call invokes it.
            VoodooSauce.ShowInterstitial(PlayAction);
        } else
        {
            PlayAction();
        }
    }

    public void PlayAction()
    {
        // With both raycasters off, UI graphics on those canvases get no pointer events, so
        // touches during play reach the game instead.
        raycaster.enabled = false;
        crossraycaster.enabled = false;
        menu.SetActive(false);
        endGame.SetActive(false);
        GamePlay.Instance.Play();

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    /// <summary>
    /// Same steps as PlayAction, without the click sound and haptic tap.
    /// </summary>
    public void PlaySwipe()
    {
        raycaster.enabled = false;
        crossraycaster.enabled = false;
        menu.SetActive(false);
        endGame.SetActive(false);
        GamePlay.Instance.Play();
    }

    public void ShowEnd()
    {
        raycaster.enabled = true;
        crossraycaster.enabled = true;
        endGame.SetActive(true);
    }

    public void ShowMenu()
    {
        raycaster.enabled = true;
        crossraycaster.enabled = true;
        menu.SetActive(true);
        endGame.SetActive(false);
    }

    public void ShowSkins()
    {
        skins.SetActive(true);
        menu.SetActive(false);
    }

    public void HideSkins()
    {
        skins.SetActive(false);
        menu.SetActive(true);
    }

    public void ShowChallenges()
    {
        challenges.SetActive(true);
        menu.SetActive(false);
    }

    public void HideChallenges()
    {
        challenges.SetActive(false);
        menu.SetActive(true);
    }

    public void ShowWin()
    {
        raycaster.enabled = true;
        crossraycaster.enabled = true;
        menu.SetActive(true);
    }

    /// <summary>
    /// Only hides the challenges panel and blocks UI input; it does not call
    /// GamePlay.Instance.Play.
    /// </summary>
    public void PlayChallenge()
    {
        raycaster.enabled = false;
        crossraycaster.enabled = false;
        challenges.SetActive(false);
    }

    public void BackToChallenge()
    {
        raycaster.enabled = true;
        crossraycaster.enabled = true;
        challenges.SetActive(true);
    }
}

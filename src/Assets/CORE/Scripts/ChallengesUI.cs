/*
 * Drives the challenge selection screen. On enable, each button is labelled and coloured from the
 * won set, except the one just completed, which plays its win animation once, gated by the static
 * flag. Picking a button writes the chosen index, goal and game type into GameStats and opens the
 * popup. Play then resets gameplay and starts the challenge, while Back restores the normal game
 * type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ChallengesUI : MonoBehaviour
{
    /// <summary>
    /// Read in OnEnable and cleared on first use, so the win animation plays only once.
    /// </summary>
    public static bool showWinAnimation = false;

    public ChallengesButton[] buttons;
    public GameObject popup;
    public Image shadow;

    public TextMeshProUGUI title;
    public TextMeshProUGUI description;

    void OnEnable()
    {
        for (int i = 0; i < buttons.Length; i++)
        {  
            if(showWinAnimation && i == GameStats.challengeIndex)
            {
                showWinAnimation = false;
                popup.SetActive(false);
                shadow.gameObject.SetActive(false);
                // This button skips Set here, so AnimateWin relies on the index stored by an
                // earlier Set call.
                buttons[i].AnimateWin();
            }
            else
            {
                buttons[i].Set(i, Main.challengesWon.Contains(i));
            }
        }
    }

    public void Set(ChallengesButton button)
    {
        GameStats.challengeIndex = button.index;

        title.text = "challenge " + (button.index + 1);

        // There are four challenges per type. For example, index 5 asks for 8 * 2 = 16 balls and
        // index 13 asks for 5 * 3 = 15 snake balls. An index of 16 or more leaves the goal, type
        // and description unchanged but still opens the popup.
        switch (button.index)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                GameStats.challengeToScore = 2 + button.index;
                GameStats.type = GameType.ChallengeFnish;
                description.text = "go through " + GameStats.challengeToScore + " holes";
                break;
            case 4:
            case 5:
            case 6:
            case 7:
                GameStats.challengeToScore = 8 * (button.index - 3);
                GameStats.type = GameType.ChallengeCollectBalls;
                description.text = "collect " + GameStats.challengeToScore + " balls";
                break;
            case 8:
            case 9:
            case 10:
            case 11:
                GameStats.challengeToScore = 5 * (button.index - 7);
                GameStats.type = GameType.ChallengeDestroyObstacles;
                description.text = "destroy " + GameStats.challengeToScore + " obstacles";
                break;
            case 12:
            case 13:
            case 14:
            case 15:
                GameStats.challengeToScore = 5 * (button.index - 10);
                GameStats.type = GameType.ChallengeSnakeSize;
                description.text = "get a snake of " + GameStats.challengeToScore + " balls";
                break;
            default:
                break;
        }

        ShowPopup();
    }

    public void Back()
    {
        // The menu level is reset only when a challenge type was active, so a plain back needs no
        // reset.
        if(GameStats.type != GameType.Normal)
        {
            GameStats.type = GameType.Normal; // the menu's level is a classic one
            GamePlay.Instance.Reset();
        }

        GameStats.type = GameType.Normal;

        UI.Instance.HideChallenges();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void ShowPopup()
    {
        popup.SetActive(true);
        shadow.gameObject.SetActive(true);
        shadow.DOKill(true);
        shadow.DOFade(0, 0.25f).From();
        popup.transform.DOKill(true);
        popup.transform.DOScale(0.5f, 0.25f).From().SetEase(Ease.OutBack);
    }

    public void HidePopup()
    {
        popup.SetActive(false);
        shadow.gameObject.SetActive(false);
    }

    public void Play()
    {        
        GamePlay.Instance.Reset();
        ProgressBar.Instance.PrepareForChallenge();
        UI.Instance.PlayChallenge();
        GamePlay.Instance.PlayChallenge();
    }
}

/*
 * A singleton HUD bar that shows level progress as a gradient-coloured fill, the score, the level
 * numbers, one separator per spawn section and a flag marking where the player died. Reset
 * rebuilds the whole bar from GameStats and Main, and Start runs it once. Other scripts then drive
 * it through the static Instance as play goes on. Fever mode adds an "x2" suffix to the score.
 * Challenge mode hides the level labels, shows the score as "score / target" and reports a win to
 * GamePlay.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class ProgressBar : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each new instance overwrites it and the last one to wake wins.
    /// </summary>
    public static ProgressBar Instance;


    [Header("Components")]
    public RectTransform deadFlag;
    public TextMeshProUGUI scoreABLabel;
    public TextMeshProUGUI diamondsABLabel;
    public TextMeshProUGUI scoreLabel;
    public TextMeshProUGUI levelFromLabel;
    public TextMeshProUGUI levelToLabel;
    public TextMeshProUGUI levelTitle;

    public TextMeshProUGUI levelWinLabel;

    public TextMeshProUGUI challengeLabel;
    public ParticleSystem challengeWinParticles;

    [Header("Parts")]
    public RectTransform[] separators;
    public CanvasGroup canvasGroup;
    public Gradient gradient;
    public Image fill;

    public int currentAmount;
    public int maxAmount;

    public bool showFever;

    [Header("Position")]
    private Vector3 originPos = new Vector3(0f, 4.5f, 100f);
    /// <summary>
    /// True once currentAmount reaches or passes maxAmount, so it is also true when both are 0.
    /// </summary>
    public bool isDone
    {
        get
        {
            return currentAmount >= maxAmount;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Reset();
        UpdateSeparators();

        UpdatePosition();
    }

    public void UpdatePosition()
    {
        transform.position = originPos;
        diamondsABLabel.gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Keeps the bar faded out after a finished game, since Hide only lowers alpha and nothing
        // else restores it.
        if (!GameStats.isFinish)
            canvasGroup.alpha = 1f;

        showFever = false;

        UpdateScore();
        UpdateSeparators();

        // The countdown cohort counts down within each block of 100 levels. For example, level 7
        // gives "94" to "93", and level 100 gives 100 % 100 = 0, so "101" to "100".
        if (VoodooSauce.GetPlayerCohort() == "Levels countdown")
        {
            levelFromLabel.text = (101 - Main.level % 100).ToString();
            levelToLabel.text = (100 - Main.level % 100).ToString();
        }
        else
        {
            levelFromLabel.text = (Main.level).ToString();
            levelToLabel.text = (Main.level + 1).ToString();
        }

        levelTitle.enabled = true;
        UpdateProgress(0f, false);

        // The flag shows only when PlaceDeadFlag or earlier play has recorded a nonzero spawn
        // index.
        deadFlag.gameObject.SetActive(GameStats.spawnDead != 0);
    }

    public void ShowFever()
    {
        showFever = true;
        if (GameStats.type == GameType.Classic)
        {
            UpdateScore();
        }
    }

    public void HideFever()
    {
        showFever = false;
        if (GameStats.type == GameType.Classic)
        {
            UpdateScore();
        }
    }

    public void UpdateSeparators()
    {
        // Separators are spread over a 180-unit span from -90 to +90. With spawnCounterMax 4 the
        // width is 45, so the positions are -45, 0, 45 and 90, and any extra separators are
        // hidden. With spawnCounterMax 0 none are activated.
        float pos = -90f;
        float sectionWidth = 180f / GameStats.spawnCounterMax;
        for (int i = 0; i < separators.Length; i++)
        {
            if (i < GameStats.spawnCounterMax)
            {
                pos += sectionWidth;
                separators[i].gameObject.SetActive(true);
                separators[i].anchoredPosition = new Vector2(pos, 0f);
            }
            else
            {
                separators[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateDiamonds()
    {
        // "<sprite=0>" is a TextMeshPro inline sprite tag, drawn after the number.
        diamondsABLabel.text = Main.diamonds.ToCurrency() + " <sprite=0>";
    }

    public void UpdateScore()
    {
        string scoreText = GameStats.score.ToCurrency();
        scoreLabel.text = scoreText;

        scoreABLabel.text = scoreText;

        if (showFever)
        {
            // The rich-text size and colour tags are never closed, so they style everything from
            // "x2" to the end of the label.
            scoreLabel.text += " <size=30><color=#36C5FFFF>x2";

            scoreABLabel.text += " <size=20><color=#36C5FFFF>x2";
        }
    }

    public void UpdateProgress(float percentage, bool animated)
    {
        // Clamping keeps both the fill amount and the gradient sample in the 0 to 1 range.
        percentage = Mathf.Clamp(percentage, 0f, 1f);
        if (animated)
        {
            float time = 0.5f;

            // The fill and the colour tween in parallel over the same half second.
            fill.DOFillAmount(percentage, time);
            fill.DOColor(gradient.Evaluate(percentage), time);
        }
        else
        {
            fill.fillAmount = percentage;
            fill.color = gradient.Evaluate(percentage);
        }
    }

    public void PlaceDeadFlag()
    {
        // Records the spawn before the current one. For example, spawnCounter 3 gives spawnDead 2,
        // and with spawnCounterMax 4 the flag sits at -90 + 2 * 45 = 0, on the second separator.
        GameStats.spawnDead = GameStats.spawnCounter - 1;

        deadFlag.gameObject.SetActive(GameStats.spawnDead != 0);

        float sectionWidth = 180f / GameStats.spawnCounterMax;
        float to = -90f + GameStats.spawnDead * sectionWidth;

        deadFlag.anchoredPosition = new Vector2(to, 0f);
    }

    public void Win()
    {
        // Uses the same label rules as Reset, but animates the fill back to empty instead of
        // snapping it.
        if (VoodooSauce.GetPlayerCohort() == "Levels countdown")
        {
            levelFromLabel.text = (101 - Main.level % 100).ToString();
            levelToLabel.text = (100 - Main.level % 100).ToString();
        }
        else
        {
            levelFromLabel.text = (Main.level).ToString();
            levelToLabel.text = (Main.level + 1).ToString();
        }

        UpdateProgress(0f, true);
    }

    public void ShowWinAnimation()
    {
        levelWinLabel.gameObject.SetActive(true);
        levelWinLabel.transform.localScale = Vector3.one;
        levelWinLabel.alpha = 1f;

        // From() makes the scale start at 1.5 and bounce down to 1, while a 2.5 s fade runs before
        // the label is deactivated.
        levelWinLabel.transform.DOScale(1.5f, 1.5f).SetEase(Ease.OutBounce).From();
        levelWinLabel.DOFade(0f, 2.5f).OnComplete(() =>
        {
            levelWinLabel.gameObject.SetActive(false);
        });
    }

    public void PrepareForChallenge()
    {
        // Reset runs first, so its level labels, score and dead flag are then overwritten for
        // challenge mode.
        Reset();

        levelTitle.enabled = false;
        levelFromLabel.text = " ";
        levelToLabel.text = " ";

        scoreLabel.text = "0 / " + GameStats.challengeToScore;

        deadFlag.gameObject.SetActive(false);
    }

    public void UpdateChallenge()
    {
        // Unlike UpdateScore, this uses the raw number with no currency format or fever suffix.
        // ChallengeWon is called on every update while the score is at or above the target.
        scoreLabel.text = GameStats.score + " / " + GameStats.challengeToScore;

        if (GameStats.score >= GameStats.challengeToScore)
        {
            GamePlay.Instance.ChallengeWon();
        }
    }

    public void ShowChallengeFail()
    {
        challengeLabel.text = "Failed";
        challengeLabel.gameObject.SetActive(true);
        challengeLabel.transform.localScale = Vector3.one;

        // The label pops from 1.5 down to its normal size and is hidden when the tween completes.
        challengeLabel.transform.DOScale(1.5f, 2f).SetEase(Ease.OutBounce).From().OnComplete(() =>
        {
            challengeLabel.gameObject.SetActive(false);
        });
    }

    public void ShowChallengeWin()
    {
        challengeWinParticles.Play();
        challengeLabel.text = "Complete";
        challengeLabel.gameObject.SetActive(true);
        challengeLabel.transform.localScale = Vector3.one;

        challengeLabel.transform.DOScale(1.5f, 2f).SetEase(Ease.OutBounce).From().OnComplete(() =>
        {
            challengeLabel.gameObject.SetActive(false);
        });
    }

    public void Hide()
    {
        // Only the alpha fades, and Reset brings it back to 1 unless GameStats.isFinish is set.
        canvasGroup.DOFade(0f, 0.5f);
    }
}

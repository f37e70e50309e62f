/*
 * Shows one numbered challenge slot: Set fills in its 1-based label and done colour, and
 * AnimateWin later replays that completion with a punch and a colour fade.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ChallengesButton : MonoBehaviour
{
    public Color colorDone;
    public Image background;
    public TextMeshProUGUI title;

    public int index;

    public void Set(int indexToSet, bool isDone)
    {
        index = indexToSet;
        title.text = (index + 1).ToString();
        if (isDone)
        {
            background.color = colorDone;
        }
    }

    public void AnimateWin()
    {
        // Finishing any running tween first keeps repeated wins from stacking their punches.
        background.transform.DOKill(true);
        background.transform.DOPunchScale(Vector3.one * 0.2f, 1, 2, 0.1f);
        title.text = (index + 1).ToString();
        background.DOColor(colorDone, 1.0f);
    }
}

/*
 * Shows a fading boss bar that drains as hits are counted. Show sets the target count,
 * UpdateProgress(true) counts one more hit, and isDone reports when the target is reached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BossBar : MonoBehaviour
{
    public static BossBar Instance;

    public Image fill;
    public CanvasGroup canvasGroup;

    public int currentAmount;
    public int maxAmount;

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

        Reset();
    }
    
    public void Reset()
    {
        canvasGroup.alpha = 0;
    }

    public void Show()
    {
        currentAmount = 0;
        // The target grows by one every five levels and is held between 2 and 10: level 12 gives
        // 3, and level 0 gives 2.
        maxAmount = Mathf.Clamp(1 + GameStats.level / 5, 2, 10);

        canvasGroup.DOFade(1, 0.5f);

        UpdateProgress(false);
    }

    public void UpdateProgress(bool animated)
    {
        if (animated)
        {
            currentAmount++;
        }
        
        float value = Mathf.Clamp(1 - ((float)currentAmount / maxAmount), 0, 1);
        if (animated)
        {
            fill.DOFillAmount(value, 0.25f);
        }
        else
        {
            fill.fillAmount = value;
        }        
    }
}

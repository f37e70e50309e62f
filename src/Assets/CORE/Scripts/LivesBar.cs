/*
 * Pops up a lives panel that shows the current count with a fade, an overshooting scale-in and a
 * darkening shadow, and hides cross-promotion while it is open. Hide restores cross-promotion and
 * closes without animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class LivesBar : MonoBehaviour
{
    public Image shadow;
    public CanvasGroup canvasGroup;
    public TextMeshProUGUI livesCount;

    public void Show()
    {
        gameObject.SetActive(true);

        // Running tweens are killed first so that reopening mid-animation restarts from
        // transparent and half size instead of mixing tweens.
        canvasGroup.DOKill(false);
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 0.25f);
        canvasGroup.transform.DOKill(false);
        canvasGroup.transform.localScale = Vector3.one * 0.5f;
        canvasGroup.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);

        Color color = Color.black;
        color.a = 0;
        shadow.color = color;
        // The shadow starts as fully transparent black and fades to 80%.
        shadow.DOFade(0.8f, 0.25f);

        UpdateLives();        
        VoodooSauce.HideCrossPromo();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        VoodooSauce.ShowCrossPromo();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Light);
    }

    public void BuyMoreLives()
    {
        InApp.Instance.BuyLives();
    }

    public void UpdateLives()
    {
        livesCount.text = Main.lives.ToString();
    }
}

/*
 * Drives the settings panel: it shows itself with a fade and scale-in, copies the vibrate, sound
 * and music flags onto their icon images, and flips those flags when buttons are pressed. The
 * flags live outside this component, in Main.vibrate and SoundBase.Instance, so OnEnable re-reads
 * them on each activation. Each toggle writes the sprite and the flag in the same branch to keep
 * them matched. Every button handler ends with the same click sound and light haptic tap.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using TapticPlugin;

public class SettingsBar : MonoBehaviour
{
    public Image shadow;
    public CanvasGroup canvasGroup;

    [Header("Buttons")]
    public GameObject GDPRButton;
    public GameObject soundButton;
    public GameObject restorePurchaseButton;

    public Sprite vibrateOff;
    public Sprite vibrateOn;
    public Image vibrateImage;
    public Sprite soundOff;
    public Sprite soundOn;
    public Image soundImage;
    public Sprite musicOff;
    public Sprite musicOn;
    public Image musicImage;

    void Start()
    {
        // Start runs once, on first activation. Find resolves the path relative to this transform,
        // so the child must exist there or .gameObject on the null result throws.
        restorePurchaseButton.SetActive(false);
        transform.Find("CanvasGroup/No Ads Button").gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every activation, including the SetActive(true) in Show, so the icons pick up flags
    /// changed elsewhere while the panel was hidden.
    /// </summary>
    void OnEnable()
    {
        vibrateImage.sprite = Main.vibrate ? vibrateOn : vibrateOff;
        soundImage.sprite = SoundBase.Instance.hasSound ? soundOn : soundOff;
        musicImage.sprite = SoundBase.Instance.hasMusic ? musicOn : musicOff;

        soundButton.SetActive(true);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        canvasGroup.alpha = 0f;

        // The button is hidden first and only shown when the asynchronous callback reports that
        // GDPR applies.
        GDPRButton.SetActive(false);
        VoodooSauce.RequestGdprApplicability((bool isApplicable) =>
        {
            GDPRButton.SetActive(isApplicable);
        });

        // Killing running tweens first stops a quick reopen from leaving two fades or scales
        // competing over the same values.
        canvasGroup.DOKill();
        canvasGroup.DOFade(1f, 0.25f);
        canvasGroup.transform.DOKill();
        // Scale starts at half size and grows to 1 over 0.5s; OutBack overshoots past 1 before
        // settling.
        canvasGroup.transform.localScale = Vector3.one * .5f;
        canvasGroup.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

        // The shadow starts as fully transparent black and fades to 0.8 alpha behind the panel.
        Color sc = Color.black;
        sc.a = 0f;
        shadow.color = sc;
        shadow.DOFade(0.8f, 0.25f);

        VoodooSauce.HideCrossPromo();
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        VoodooSauce.ShowCrossPromo(null, null);

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    /// <summary>
    /// Reads the current flag, then writes the opposite value together with its matching sprite.
    /// </summary>
    public void ToggleSound()
    {
        if (SoundBase.Instance.hasSound)
        {
            soundImage.sprite = soundOff;
            SoundBase.Instance.hasSound = false;

        } else
        {
            soundImage.sprite = soundOn;
            SoundBase.Instance.hasSound = true;
        }

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void ToggleMusic()
    {
        if (SoundBase.Instance.hasMusic)
        {
            musicImage.sprite = musicOff;
            SoundBase.Instance.hasMusic = false;
        } else
        {
            musicImage.sprite = musicOn;
            SoundBase.Instance.hasMusic = true;
        }

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void ToggleVibrate()
    {
        if (Main.vibrate)
        {
            vibrateImage.sprite = vibrateOff;
            Main.vibrate = false;
        }
        else
        {
            vibrateImage.sprite = vibrateOn;
            Main.vibrate = true;
        }

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void BuyNoAds()
    {
        InApp.Instance.BuyNoAds();

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void RestorePurchase()
    {
        VoodooSauce.RestorePurchases();

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }

    public void ShowGDPR()
    {
        VoodooSauce.ShowGDPRSettings(null);

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }
}

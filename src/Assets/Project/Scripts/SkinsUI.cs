/*
 * A customisation screen with two tabs, skins and backgrounds, switched by skinsActive. OnEnable
 * sorts every button into one of three states. A button is locked if its level is not yet reached
 * or it still needs a rewarded video, set if it is the current choice, and unset otherwise. Set
 * and BgSet move the single selected marker and write the choice to Main. The rewarded-video
 * variants unlock a button before selecting it. Back closes the screen and has GamePlay apply the
 * chosen skin and background.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using TapticPlugin;

public class SkinsUI : MonoBehaviour
{
    public SkinsButton[] buttons;
    public BackgroundButton[] bgButtons;
    public SkinsButton set;
    public BackgroundButton bgSet;
    public Image skinsBg;
    public Image backgroundBg;
    public TextMeshProUGUI skinsText;
    public TextMeshProUGUI backgroundText;
    public Color activeColor;
    public Color disabledColor;

    public GameObject skinsObject;
    public GameObject backgroundObject;
    public bool skinsActive;

    void OnEnable()
    {
        // Each opening starts on the skins tab.
        skinsActive = true;
        UpdateButtons();

        foreach (SkinsButton button in buttons)
        {
            if (Main.level < button.levelUnlocked)
            {
                button.Locked();
            } else
            {
                if (Main.skin == button.index)
                {
                    button.Set();
                    // set is only assigned when some button matches Main.skin, so otherwise it
                    // keeps its previous value.
                    set = button;
                } else
                {
                    if (button.ShouldWatchRV())
                    {
                        button.Locked();
                    } else
                    {
                        button.Unset();
                    }
                }
            }
        }

        foreach (BackgroundButton button in bgButtons)
        {
            if (Main.level < button.levelUnlocked)
            {
                button.Locked();
            } else
            {
                if (Main.background == button.index)
                {
                    button.Set();
                    bgSet = button;
                } else
                {
                    if (button.ShouldWatchRV())
                    {
                        button.Locked();
                    } else
                    {
                        button.Unset();
                    }
                }
            }
        }
    }

    public void UpdateButtons()
    {
        // Returns without changes if the tab visuals are unassigned.
        if (skinsBg == null) return;

        // The active tab's background takes activeColor and its text takes disabledColor, and the
        // other tab gets the inverse.
        skinsBg.color = skinsActive ? activeColor : disabledColor;
        skinsText.color = skinsActive ? disabledColor : activeColor;

        backgroundBg.color = skinsActive ? disabledColor : activeColor;
        backgroundText.color = skinsActive ? activeColor : disabledColor;

        skinsObject.SetActive(skinsActive);
        backgroundObject.SetActive(!skinsActive);
    }

    public void ActivateSkins()
    {
        skinsActive = true;
        UpdateButtons();
    }

    public void ActivateBackground()
    {
        skinsActive = false;
        UpdateButtons();
    }

    public void Set(SkinsButton button)
    {
        // Locked buttons are ignored. The previous choice is unset before the new one is set, so
        // only one is marked.
        if (button.isLocked) return;

        if (set != null)
        {
            set.Unset();
        }

        set = button;
        set.Set();

        Main.skin = button.index;
    }

    public void SetWatchRV(SkinsButton button)
    {
        Debug.Log("system.out SkinsUI SetWatchRV button.............." + button);

        VoodooSauce.ShowRewardedVideo((bool success) =>
        {
            if (success)
            {
                // Unlock comes before Set, because Set rejects locked buttons.
                button.Unlock();
                Set(button);
            }
        });
    }

    public void BgSet(BackgroundButton button)
    {
        if (button.isLocked) return;

        if (bgSet != null)
        {
            bgSet.Unset();
        }

        bgSet = button;
        bgSet.Set();

        Main.background = button.index;
    }

    public void BgSetWatchRV(BackgroundButton button)
    {
        Debug.Log("system.out SkinsUI BgSetWatchRV button.............." + button);

        VoodooSauce.ShowRewardedVideo((bool success) =>
        {
            if (success)
            {
                button.Unlock();
                BgSet(button);
            }
        });
    }

    public void Back()
    {
        UI.Instance.HideSkins();
        GamePlay.Instance.UpdateSkin();
        GamePlay.Instance.UpdateBackground();

        SoundBase.PlayOneShot(SoundBase.Instance.click);
        TapticManager.Impact(ImpactFeedback.Light);
    }
}

/*
 * Drives one skin choice on the skins screen. It puts material GamePlay.Instance.skins[index] on
 * its sphere and switches between locked, Set and Unset looks. A negative levelUnlocked marks a
 * skin that is unlocked by watching an ad rather than by reaching a level, and that unlock is
 * remembered in PlayerPrefs under a key built from index.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Lean.Localization;

public class SkinsButton : MonoBehaviour
{
    public TextMeshProUGUI title;
    public Image background;
    public Image padlock;
    public Image setter;
    public MeshRenderer sphere;

    public int index;
    public int levelUnlocked;
    public bool isLocked;

    void OnEnable()
    {
        // index must be a valid position in GamePlay.Instance.skins, and that instance must exist
        // before this button is enabled.
        sphere.material = GamePlay.Instance.skins[index];
    }

    public void Locked()
    {
        title.enabled = true;
        // Zero or positive shows the localized word plus the number, e.g. "Level 5"; any negative
        // value takes the ad branch.
        if (levelUnlocked >= 0)
        {
            title.text = LeanLocalization.GetTranslationText("Level") + " " + levelUnlocked;
        } else
        {
            title.text = "Watch AD";
        }

        isLocked = true;

        background.enabled = true;
        padlock.enabled = true;
        setter.enabled = false;

        sphere.enabled = false;
    }

    public void Unlock()
    {
        // ShouldWatchRV only checks that the key exists, so the stored 1 is never read; index 3
        // writes "SkinsButton3".
        PlayerPrefs.SetInt("SkinsButton" + index.ToString(), 1);
        isLocked = false;
    }
    /// <summary>
    /// True only for ad-unlocked skins (levelUnlocked &lt; 0) whose key has not been written yet;
    /// level-unlocked skins return false.
    /// </summary>
    public bool ShouldWatchRV()
    {
        if (levelUnlocked < 0)
        {
            if (PlayerPrefs.HasKey("SkinsButton" + index.ToString()))
            {
                return false;
            } else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Set and Unset both clear isLocked and show the sphere. Set shows the background and hides
    /// setter, and Unset does the reverse.
    /// </summary>
    public void Set()
    {
        isLocked = false;

        title.enabled = false;
        background.enabled = true;
        padlock.enabled = false;
        setter.enabled = false;

        sphere.enabled = true;
    }

    public void Unset()
    {
        isLocked = false;

        title.enabled = false;
        background.enabled = false;
        padlock.enabled = false;
        setter.enabled = true;

        sphere.enabled = true;
    }
}

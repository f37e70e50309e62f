/*
 * Drives one background-choice tile: it shows the sprite at its index and switches between locked,
 * selected and plain looks. A tile is gated by level when levelUnlocked is zero or more, or by a
 * rewarded ad when it is negative. For ad-gated tiles the unlock is kept in PlayerPrefs under a
 * per-index key, which ShouldWatchRV reads and Unlock writes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;

public class BackgroundButton : MonoBehaviour
{
    public TextMeshProUGUI title;
    public Image background;
    public Image padlock;
    public Image setter;

    public int index;
    public int levelUnlocked;

    public bool isLocked;

    private void OnEnable()
    {
        background.sprite = GamePlay.Instance.backgrounds[index];
    }

    public void Locked()
    {
        title.enabled = true;
        // A value of zero or more shows the level needed; for example, 4 gives the translated word
        // plus " 4".
        if (levelUnlocked >= 0)
        {
            title.text = LeanLocalization.GetTranslationText("Level") + " " + levelUnlocked;
        }
        else
        {
            title.text = "Watch AD";
        }

        isLocked = true;
        background.color = Color.grey;
        padlock.enabled = true;
        setter.enabled = false;
    }

    public bool ShouldWatchRV()
    {
        if (levelUnlocked < 0)
        {
            if (PlayerPrefs.HasKey("BackgroundButton" + index))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    public void Unlock()
    {
        PlayerPrefs.SetInt("BackgroundButton" + index, 1);

        isLocked = false;
    }

    public void Set()
    {
        isLocked = false;
        title.enabled = false;
        background.color = Color.white;
        padlock.enabled = false;
        setter.enabled = true;
    }

    public void Unset()
    {
        isLocked = false;
        title.enabled = false;
        padlock.enabled = false;
        setter.enabled = false;
    }
}

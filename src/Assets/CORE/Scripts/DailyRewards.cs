/*
 * Runs a seven-day login reward panel whose day counter and last-claim time are stored in
 * PlayerPrefs. Each stored value is paired with a check key holding the hash of its text, and the
 * getters fall back to day 1 or DateTime.MinValue when the pair does not match. Check opens the
 * panel once per calendar day until day 7 is claimed, fading past days and pulsing today's tile.
 * Claim pays diamonds for the current day, records the time and advances the day.
 */
using System;
using UnityEngine;
using TapticPlugin;
using UnityEngine.UI;
using DG.Tweening;

public class DailyRewards : MonoBehaviour
{
    public static bool isActive;

    public Color currentColor;
    public Image[] daysBg;
    public CanvasGroup[] daysCanvasGroup;

    private Tweener currentDay;

    public int day
    {
        get
        {
            int defaultValue = 1;
            int day = PlayerPrefs.GetInt("DailyRewards-day", defaultValue);
            // Day 1 is the default, so it needs no check; any other stored day with a mismatched
            // check key reads as day 1.
            if (day != defaultValue)
            {
                int check = PlayerPrefs.GetInt("DailyRewards-day-check", 0);
                int hash = Animator.StringToHash(day.ToString());

                if (check != hash)
                {
                    return defaultValue;
                }
            }
            return day;
        }
        set 
        {
            PlayerPrefs.SetInt("DailyRewards-day", value);
            int hash = Animator.StringToHash(value.ToString());
            PlayerPrefs.SetInt("DailyRewards-day-check", hash);
            PlayerPrefs.Save();
        }
    }

    public DateTime timestamp
    {
        get
        {
            DateTime defaultValue = DateTime.MinValue;
            DateTime timestamp = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("DailyRewards-timestamp", defaultValue.ToBinary().ToString())));
            if (timestamp != defaultValue)
            {
                int check = PlayerPrefs.GetInt("DailyRewards-timestamp-check", 0);
                int hash = Animator.StringToHash(timestamp.ToBinary().ToString());

                if (check != hash)
                {
                    return defaultValue;
                }
            }
            return timestamp;
        }
        set 
        {
            PlayerPrefs.SetString("DailyRewards-timestamp", value.ToBinary().ToString());
            int hash = Animator.StringToHash(value.ToBinary().ToString());
            PlayerPrefs.SetInt("DailyRewards-timestamp-check", hash);
            PlayerPrefs.Save();
        }
    }

    public void Check()
    {
        // After day 7 is claimed the day becomes 8, so the panel no longer opens; a MinValue
        // timestamp never matches today, so a first run opens it.
        if (timestamp.Date != DateTime.Now.Date && day <= 7)
        {
            isActive = true;
            gameObject.SetActive(true);
            for (int i = 0; i < 7; i++)
            {
                if(i + 1 < day)
                {
                    daysCanvasGroup[i].alpha = 0.25f;
                }
                else if(i + 1 == day)
                {
                    // This is an endless yoyo tint on today's tile; Claim kills it through this
                    // reference.
                    currentDay = daysBg[i].DOColor(currentColor, 0.5f).SetLoops(-1, LoopType.Yoyo);
                }
            }
        }
        else
        {
            isActive = false;
            gameObject.SetActive(false);
        }
    }

    public void Claim()
    {
        if(currentDay != null)
        {
            currentDay.Kill(false);
        }
        TapticManager.Impact(ImpactFeedback.Light);

        int diamonds = 0;
        switch (day)
        {
            case 1: diamonds = 50; break;
            case 2: diamonds = 100; break;
            case 3: diamonds = 250; break;
            case 4: diamonds = 500; break;
            case 5: diamonds = 750; break;
            case 6: diamonds = 1000; break;
            case 7: diamonds = 1500; break;
            // A day outside 1 to 7 pays nothing.
            default:
                break;
        }

        Main.diamonds += diamonds;

        timestamp = DateTime.Now;
        day++;

        gameObject.SetActive(false);
        // isActive stays true for 0.1 s after the panel hides, until Deactivate runs.
        Invoke("Deactivate", 0.1f);
    }

    public void Deactivate()
    {
        isActive = false;
    }
}

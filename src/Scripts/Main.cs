/*
 * Keeps the player's progress and settings in PlayerPrefs. Every property reads its key, with a
 * default, on each get, and writes and flushes it on each set, so nothing is cached between calls.
 * The won challenges are stored as one JSON string. The best score and the level are sent to the
 * "score" and "level" boards through Social.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Main
{
    public static string noads = "noads";
    public static string buylifes = "buylifes";

    /// <summary>
    /// Level starts at 1 when nothing is saved, while the other counters start at 0.
    /// </summary>
    public static int level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { Save("Level", value); }
    }

    public static int skin
    {
        get { return PlayerPrefs.GetInt("Skin", 0); }
        set { Save("Skin", value); }
    }

    public static int background
    {
        get { return PlayerPrefs.GetInt("Background", 0); }
        set { Save("Background", value); }
    }

    public static int scoreBest
    {
        get { return PlayerPrefs.GetInt("ScoreBest", 0); }
        set { Save("ScoreBest", value); }
    }

    public static int lives
    {
        get { return PlayerPrefs.GetInt("Lives", 0); }
        set { Save("Lives", value); }
    }

    public static int diamonds
    {
        get { return PlayerPrefs.GetInt("Diamonds", 0); }
        set { Save("Diamonds", value); }
    }

    public static bool vibrate
    {
        // Only a stored 1 reads as true, and with no key saved vibration is on.
        get { return PlayerPrefs.GetInt("Vibrate", 1) == 1; }
        set { Save("Vibrate", value ? 1 : 0); }
    }

    public static List<int> challengesWon
    {
        get
        {
            // Each get parses a new list, so a change to a returned list is kept only once it is
            // assigned back, as ChallengeWin does.
            WrappingClass wrap = JsonUtility.FromJson<WrappingClass>(PlayerPrefs.GetString("ChallengesWon", "{\"ToWrap\":[]}"));
            return wrap.ToWrap;
        }
        set
        {
            PlayerPrefs.SetString("ChallengesWon", JsonUtility.ToJson(new WrappingClass { ToWrap = value }));
            PlayerPrefs.Save();
        }
    }

    public static void ChallengeWin(int index)
    {
        List<int> won = challengesWon;
        if (!won.Contains(index))
        {
            won.Add(index);
            challengesWon = won;
        }
    }

    public static void ReportScore()
    {
        Social.ReportScore(scoreBest, "score", null);
    }

    public static void ReportLevel()
    {
        Social.ReportScore(level, "level", null);
    }

    static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}

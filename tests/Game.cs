// Drives the scene that the example builds, as a player at the example's prompt would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, since all of them share the game's statics and this class's prefs file.
/// </summary>
static class Game
{
    static string prefs;

    // A first start on a new device: no saved data, the game's statics as a new process has them.
    public static string Start(string cohort = null)
    {
        // Each Start gets a new prefs file, so no test sees another's saves. A null cohort removes
        // the variable.
        prefs = Path.Combine(Path.GetTempPath(), "bendy-" + Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("VOODOO_COHORT", cohort);
        return Restart();
    }

    // The example started again on the same device.
    public static string Restart()
    {
        PlayerPrefs.Use(prefs);
        // Every public static of GameStats goes back to its default (0, false or null) before
        // spawnCounterMax is set to 9.
        foreach (FieldInfo f in typeof(GameStats).GetFields(BindingFlags.Static | BindingFlags.Public))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        GameStats.spawnCounterMax = 9;
        ChallengesUI.showWinAnimation = false;
        // SoundBase starts without an instance, as in a new process.
        if (SoundBase._Instance != null) UnityEngine.Object.Destroy(SoundBase._Instance.gameObject);
        SoundBase._Instance = null;
        // No finger stays down across the restart.
        Input.Release();
        return Checked(Host.Start());
    }

    public static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(line => Checked(Host.Run(line))));
    }

    static string Checked(string output)
    {
        // Any exception or error text in the output fails the test.
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    public static T Find<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Find<TMPro.TMP_Text>(name).text; }

    // Plays the platform the snake is on as a steady finger would: each sphere rides the jump, is
    // released at its top (the first `early` ones too soon, so that they fall short) and meets the ring
    // where it flies by; with `gem`, the second one in meets a gem on its way.
    public static string PassPlatform(int early = 0, bool gem = false)
    {
        int platform = GameStats.spawnCounterTotal;
        // Platforms are 48 long, so platform 3 starts at z 96.
        float start = (platform - 1) * 48f;
        StringBuilder log = new StringBuilder();
        // Stops once the next platform is counted, once the game ends or is won, or after 1500
        // frames.
        for (int frame = 0; frame < 1500 && GameStats.spawnCounterTotal == platform && GameStats.state != State.Ended && GameStats.state != State.Won; frame++)
        {
            var spheres = GamePlay.Instance.allSpheres;
            for (int i = 0; i < spheres.Count; i++)
            {
                Sphere s = spheres[i];
                if (s == null || s.exploded || !s.gameObject.activeSelf) continue;
                float z = s.transform.position.z - start;
                if (!s.isOnJump && !s.isReleased && z >= 34f) log.Append(Run("contact " + i + " Jump"));
                else if (s.isOnJump && z >= (early > 0 ? 34.5f : 37f))
                {
                    early--;
                    log.Append(Run("contact " + i + " JumpEnd"));
                }
                else if (s.isReleased && z >= 47f)
                {
                    if (gem && GameStats.spheresIn == 1) log.Append(Run("contact " + i + " Gem"));
                    log.Append(Run("contact " + i + " RingCollider"));
                }
            }
            // Status lines, which start with [, are dropped from each frame's output.
            log.Append(Run("frames 1").Split('\n').Where(l => !l.StartsWith("[")).Select(l => l + "\n").Aggregate("", string.Concat));
        }
        return log.ToString();
    }

    /// <summary>
    /// Uses Host directly, so its output is not checked for errors.
    /// </summary>
    public static string Status() { return Host.Run("show").Trim(); }
}

/*
 * Tests game rules by setting static GameStats and Main fields directly, driving code through Game
 * and GamePlay.Instance, and reading results back from GameStats or UI text.
 */
using System;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ResetKeepsTheScoreOnlyAfterAWin()
    {
        GameStats.type = GameType.Classic;
        foreach (bool win in new[] { false, true })
        {
            GameStats.score = 7;
            GameStats.spawnDead = 3;
            GameStats.isFever = true;
            GameStats.Reset(win);
            // With win false, score 7 becomes 0 and spawnDead stays 3; with win true, score stays
            // 7 and spawnDead becomes 0; spawnCounterMax 9, combo 1 and fever off hold either way.
            Assert.Equal((win ? 7 : 0, win ? 0 : 3, 9, 1, false), (GameStats.score, GameStats.spawnDead, GameStats.spawnCounterMax, GameStats.combo, GameStats.isFever));
        }
    }

    [Fact]
    public void EachSkinKeepsThePlatformHuesOfItsRange()
    {
        Game.Start();
        // Index matches Main.skin; ranges are in degrees, and an or-range wraps around 0.
        Func<float, bool>[] allowed =
        {
            h => h <= 75f || h >= 160f, h => h >= 30f && h <= 280f, h => h <= 30f || h >= 80f,
            h => h <= 190f || h >= 280f, h => h >= 72f && h <= 252f,
        };
        for (int skin = 0; skin < allowed.Length; skin++)
        {
            Main.skin = skin;
            for (int level = 1; level <= 30; level++)
            {
                Main.level = level;
                GamePlay.Instance.GetColor();
                Color c = GameStats.color;
                float max = Math.Max(c.r, Math.Max(c.g, c.b)), min = Math.Min(c.r, Math.Min(c.g, c.b)), d = max - min;
                float hue = max == c.r ? 60f * ((c.g - c.b) / d) : max == c.g ? 60f * ((c.b - c.r) / d + 2f) : 60f * ((c.r - c.g) / d + 4f);
                // Wraps negatives: (1, 0, 0.5) gives -30, stored as 330.
                hue = (hue + 360f) % 360f;
                Assert.True(allowed[skin](hue), "skin " + skin + ", level " + level + ": hue " + hue);
                // A second call at the same skin and level must repeat the color.
                GamePlay.Instance.GetColor();
                Assert.Equal(c, GameStats.color);
            }
        }
    }

    [Fact]
    public void ScoresShowInThousandsMillionsAndBillions()
    {
        Game.Start();
        (int score, string text)[] cases = { (999, "999"), (1500, "1.50k"), (2000000, "2.00m"), (int.MaxValue, "2.15b") };
        foreach (var c in cases)
        {
            GameStats.score = c.score;
            Game.Run("click ProgressBar UpdateScore");
            Assert.Equal(c.text, Game.Find<TMPro.TextMeshProUGUI>("Score").text);
        }
    }
}

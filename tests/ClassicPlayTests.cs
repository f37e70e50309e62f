/*
 * Plays classic runs through the scripted host: starting and steering, pickups, boosters,
 * obstacles and gaps changing the snake, ring scoring with the combo and gems, the fever, the
 * mid-game screen, the boss bar that wins a level, and a loss. The values read from GameStats and
 * Main are the ones the game code updates. Each test therefore begins with Game.Start, which
 * resets those statics and the saved data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicPlayTests
{
    /// <summary>
    /// The head of the snake, the transform that Player.Move advances.
    /// </summary>
    static Transform Head { get { return GamePlay.Instance.player.transform; } }

    [Fact]
    public void PlayStartsTheRunAndTheFingerSteersTheSnakeWithinThePlatform()
    {
        Game.Start();
        Assert.Contains("[state Starting", Game.Run("click UI Play"));
        Assert.False(Engine.Find("Menu").activeSelf);
        Assert.True(Engine.Find("Gesture").activeSelf);
        Game.Run("frames 30");
        Assert.Equal(0.5f, Head.position.z, 2);

        // The first touch turns Starting into Playing, and from then on Player.Move lets the head
        // run.
        Assert.Contains("[state Playing", Game.Run("touch 540", "frames 2"));
        Game.Run("touch 1080", "frames 60");
        Assert.True(Head.position.z > 7f);
        // A touch at x 1080 holds the head at x 1.75, the edge it is clamped to, and the first
        // sphere comes to within 0.05 of it.
        Assert.Equal(1.75f, Head.position.x, 2);
        Assert.Equal(1.75f, GamePlay.Instance.allSpheres[0].transform.position.x, 1);
        Assert.False(Engine.Find("Gesture").activeSelf);
    }

    [Fact]
    public void PickupsBoostersObstaclesAndGapsChangeTheSnake()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 60");
        Assert.Contains("Sound: collect", Game.Run("contact 0 Ball1"));
        Assert.False(Engine.Find("Ball1").activeSelf);
        Game.Run("contact 0 Booster", "frames 1");
        // The snake starts with 1 sphere; Ball1 adds one and the booster five, giving 7.
        Assert.Equal(7, GameStats.spheresCount);
        Assert.Equal("7", Game.Find<TMPro.TextMeshPro>("Count").text);

        Assert.Contains("Sound: hitObstacle", Game.Run("contact 0 Obstacle1"));
        Game.Run("contact 1 Gap", "frames 1");
        // The obstacle and the gap each take one sphere from 7, leaving 5, and the sphere in the
        // gap falls under gravity.
        Assert.Equal(5, GameStats.spheresCount);
        Assert.Equal("5", Game.Find<TMPro.TextMeshPro>("Count").text);
        Assert.True(GamePlay.Instance.allSpheres[1].rigid.useGravity);

        GameStats.isFever = true;
        // In fever the obstacle breaks instead: no sphere is lost, and the obstacle is gone once
        // its 0.25 s explosion ends.
        Game.Run("contact 2 Obstacle2", "frames 20");
        Assert.Equal(5, GameStats.spheresCount);
        Assert.Null(Engine.Find("Obstacle2"));
        GameStats.isFever = false;

        Game.Run("frames 150", "contact 2 Ball2", "frames 30");
        // The pool hands the sphere lost in the gap back as the new sphere from Ball2, reset onto
        // the ground.
        Assert.Same(GamePlay.Instance.allSpheres[1], GamePlay.Instance.allSpheres[7]);
        Assert.Equal(0f, GamePlay.Instance.allSpheres[7].transform.position.y, 2);

        // Spending the six remaining spheres in gaps ends the run.
        foreach (int i in new[] { 2, 3, 4, 5, 6, 7 }) Game.Run("contact " + i + " Gap");
        Assert.Contains("[state Ended", Game.Run("frames 20"));
        Assert.True(Engine.Find("EndGame").activeSelf);
    }

    [Fact]
    public void SpheresInTheRingScoreTheComboAndTheFirstBringsGems()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 60", "contact 0 Ball1", "contact 0 Ball2");
        GameStats.combo = 3;
        string output = Game.PassPlatform(gem: true);

        // Three spheres enter with combo 3, 4 and 5 and score those amounts; the combo ends at 6.
        Assert.Equal(3 + 4 + 5 + (1 + 1), GameStats.score);
        Assert.Equal(6, GameStats.combo);
        Assert.Contains("Sound: hitRingIn", output);
        Assert.Equal(new[] { "+3", "+4", "+5" }, Engine.All<TMPro.TextMeshPro>().Where(t => t.name == "Plus").Select(t => t.text).ToArray());
        Assert.Contains("Sound: diamond", output);
        Assert.Equal(3, Engine.All<Gem>().Count());
    }

    [Fact]
    public void CleanRingsSetTheFeverAMissClearsItAndPlatformSevenOpensTheMidGameScreen()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 1");
        Assert.Contains("Sound: whoosh", Game.PassPlatform());
        Assert.Contains("FEVER!", Engine.All<TMPro.TextMeshPro>().Select(t => t.text));
        Assert.Contains("fever on", Game.Run("frames 60"));
        Assert.Equal("1 <size=30><color=#36C5FFFF>x2", Game.Find<TMPro.TextMeshProUGUI>("Score").text);
        Assert.Equal(GamePlay.Instance.feverColor.ToString(), GamePlay.Instance.sphereColorMaterial.color.ToString());
        Assert.Equal(GamePlay.Instance.obstaclefeverColor.ToString(), GamePlay.Instance.obstacleMaterial.color.ToString());

        Game.Run("frames 60", "contact 0 Ball1");
        // The score of 5 is 1 from the first ring plus combo 2 doubled by the fever. The sphere
        // released early falls short, and its miss sets the combo back to 1 and ends the fever.
        Game.PassPlatform(early: 1);
        Assert.Equal(1 + 2 * 2, GameStats.score);
        Assert.Contains("fever off", Game.Run("frames 60"));
        Assert.Equal("5", Game.Find<TMPro.TextMeshProUGUI>("Score").text);
        // Two passed platforms make spawnCounter 3, and with the short sphere gone only one sphere
        // is left.
        Assert.Equal(3, GameStats.spawnCounter);
        Assert.Single(GamePlay.Instance.allSpheres);

        while (GameStats.spawnCounter < 7)
        {
            Game.Run("frames 60");
            Game.PassPlatform();
        }
        // Passing platform 7 plays a video ad and opens MidGame with the head stopped.
        Assert.Contains("JavaInf: video ad", Game.Run("frames 100"));
        Assert.True(Engine.Find("MidGame").activeSelf);
        Assert.False(GamePlay.Instance.player.isMoving);
    }

    [Fact]
    public void AFilledBossBarWinsTheLevel()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 60", "contact 0 Booster", "frames 1");
        // Passes platforms with the booster's spheres, dismissing MidGame whenever it opens. At
        // spawnCounter 10 the boss bar stands at 0 of 2 and the progress bar is hidden.
        while (GameStats.spawnCounter < 10)
        {
            Game.PassPlatform();
            Game.Run("frames 100");
            if (Engine.Find("MidGame").activeSelf) Game.Run("click MidGame Continue");
        }
        Assert.Contains("boss 0/2", Game.Status());
        Assert.Equal(0f, Game.Find<CanvasGroup>("ProgressBar").alpha);
        int score = GameStats.score;
        string output = Game.PassPlatform();

        Assert.Contains("Sound: gameWin", output);
        Assert.Contains("Social: report 2 to level refused, no signed-in user", output);
        Assert.Contains("[state Won | mode Classic | level 2", output);
        Assert.True(GameStats.score > score);
        Assert.Equal(GameStats.score, Main.scoreBest);
        Assert.True(Engine.Find("Menu").activeSelf);
        Assert.True(Engine.Find("LevelComplete").activeSelf);
        Assert.Equal("level complete", Game.Find<TMPro.TextMeshProUGUI>("LevelComplete").text);
        Assert.Equal("2", Game.Find<TMPro.TextMeshProUGUI>("LevelFrom").text);
        Assert.Equal("3", Game.Find<TMPro.TextMeshProUGUI>("LevelTo").text);
        Game.Restart();
        Assert.Equal("2", Game.Find<TMPro.TextMeshProUGUI>("LevelFrom").text);
        // The best score is shown shortened, in thousands with a k.
        Assert.Equal("3.29k", Game.Find<TMPro.TextMeshProUGUI>("MenuScoreBest").text);

        // The "Levels countdown" cohort counts levels down from 100.
        Game.Start(cohort: "Levels countdown");
        Assert.Equal("100", Game.Find<TMPro.TextMeshProUGUI>("LevelFrom").text);
        Assert.Equal("99", Game.Find<TMPro.TextMeshProUGUI>("LevelTo").text);
    }

    [Fact]
    public void NoSphereInLosesWithTheEndScreenAndTheDeadFlag()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 100");
        string output = Game.PassPlatform(early: 1) + Game.Run("frames 30");

        // With a single sphere released early, no sphere enters. The run ends with a video ad, the
        // lose sound, a vibration and EndGame, and the one point scored becomes the best.
        Assert.Contains("JavaInf: video ad VIDEO_AD_1", output);
        Assert.Contains("Sound: gameLose", output);
        Assert.Contains("Handheld: vibrate", output);
        Assert.Contains("[state Ended", output);
        Assert.True(Engine.Find("EndGame").activeSelf);
        Assert.Equal(1, Main.scoreBest);
        Assert.Equal("1", Game.Find<TMPro.TextMeshProUGUI>("EndScoreBest").text);
        Assert.True(Engine.Find("DeadFlag").activeSelf);
        // The flag sits one ninth of the way along a bar from -90 to 90: -90 + 180 / 9 = -70,
        // since one of spawnCounterMax 9 platforms was passed.
        Assert.Equal(-90f + 180f / 9, Game.Find<RectTransform>("DeadFlag").anchoredPosition.x, 3);

        Game.Run("click EndGame Retry");
        GameStats.spawnCounterMax = 1; // a level of one platform before the boss
        Game.Run("click UI Play", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 100");
        // With spawnCounterMax 1 the second platform is the boss's. One sphere in fills only 1 of
        // 2, so the run ends.
        Assert.Contains("boss 0/2", Game.Status());
        Assert.Contains("boss 1/2", Game.PassPlatform());
        Assert.Contains("[state Ended", Game.Run("frames 30"));
        Assert.True(Engine.Find("EndGame").activeSelf);
    }
}

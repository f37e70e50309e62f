using UnityEngine;
using Xunit;

public class EndScreenTests
{
    static string LoseOnFirstPlatform()
    {
        // The only sphere falls into a gap on the first platform.
        return Game.Run("click UI Play", "touch 540", "frames 60", "contact 0 Gap", "frames 30");
    }

    [Fact]
    public void AWatchedVideoRevivesOnceOnTheSamePlatformKeepingTheFever()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 100", "contact 0 Gap", "frames 30");
        Assert.True(Engine.Find("Revive").activeSelf);
        Assert.True(Engine.Find("WatchButton").activeSelf);

        // The finger is lifted first. The video revives on platform 2 with score 1 and the fever
        // kept.
        string output = Game.Run("release", "click Revive ReviveWatch", "frames 1");
        Assert.Contains("VoodooSauce: rewarded video watched", output);
        Assert.Contains("[state Starting | mode Classic | level 1 | score 1 | snake 1 | in 0 | platform 2/9 | fever on", output);
        Assert.False(Engine.Find("EndGame").activeSelf);
        Game.Run("frames 60");
        // The head comes back to the platform's start: 48 + 0.5.
        Assert.Equal(48.5f, GamePlay.Instance.player.transform.position.z, 2);
        Assert.Contains("[state Playing", Game.Run("touch 540", "frames 60"));
        Assert.True(GamePlay.Instance.player.transform.position.z > 55f);

        // A second loss offers no revive, only Retry.
        Game.Run("contact 0 Gap", "frames 30");
        Assert.True(Engine.Find("EndGame").activeSelf);
        Assert.False(Engine.Find("Revive").activeSelf);
        Assert.True(Engine.Find("RetryButton").activeSelf);
    }

    [Fact]
    public void TheWatchButtonGoesWhenTheRadialRunsOut()
    {
        Game.Start();
        LoseOnFirstPlatform();
        Game.Run("click EndGame Retry");
        LoseOnFirstPlatform(); // the first end screen's radial runs out meanwhile
        // The watch button is still up after 250 frames and gone by 310.
        Game.Run("frames 250");
        Assert.True(Engine.Find("WatchButton").activeSelf);
        Game.Run("frames 60");
        Assert.False(Engine.Find("WatchButton").activeSelf);
    }

    [Fact]
    public void ALifeRevivesAndWithoutLivesTheStoreIsAskedAndAnswersUnpaid()
    {
        Game.Start();
        LoseOnFirstPlatform();
        Assert.Equal("10", Game.Find<TMPro.TextMeshProUGUI>("ReviveLivesTitle").text);
        Assert.True(Engine.Find("BuyButton").activeSelf);
        // With no lives the store is asked. Unpaid, the lives stay 0 and the game stays ended.
        string output = Game.Run("click Revive ReviveBuy");
        Assert.Contains("VoodooSauce: purchase buylifes", output);
        Assert.Contains("not paid", output);
        Assert.Equal(0, Main.lives);
        Assert.Contains("[state Ended", output);

        // A paid purchase gives 10 lives and hides the buy button. The next click spends one to
        // revive, leaving 9.
        VoodooSauce.paysNextPurchaseForTest = true;
        Game.Run("click Revive ReviveBuy");
        Assert.Equal("10", Game.Find<TMPro.TextMeshProUGUI>("ReviveLivesCount").text);
        Assert.Equal("-1", Game.Find<TMPro.TextMeshProUGUI>("ReviveLivesTitle").text);
        Assert.False(Engine.Find("BuyButton").activeSelf);
        Assert.Contains("[state Starting", Game.Run("click Revive ReviveBuy"));
        Assert.Equal(9, Main.lives);

        VoodooSauce.paysNextPurchaseForTest = true;
        // Buying no ads leaves the lives alone.
        output = Game.Run("click SettingsBar BuyNoAds");
        Assert.Contains("VoodooSauce: premium enabled", output);
        Assert.Contains("VoodooSauce: hide banner", output);
        Assert.Equal(9, Main.lives);
    }

    [Fact]
    public void RetryShowsTheInterstitialAndAFreshLevel()
    {
        Game.Start();
        Game.Run("click UI Play", "touch 540", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 100", "contact 0 Gap", "frames 30");

        // Retry shows an interstitial and starts a fresh classic level at z 0.5.
        string output = Game.Run("click EndGame Retry");
        Assert.Contains("JavaInf: interstitial ad INTER_AD_1", output);
        Assert.Contains("[state Initial | mode Classic | level 1 | score 0 | snake 1 | in 0 | platform 1/9 | fever off | boss - | open menu", output);
        Assert.Equal(0.5f, GamePlay.Instance.player.transform.position.z, 2);
    }

    static void ReachTheBossOfLevelThree(string cohort)
    {
        Game.Start(cohort);
        // This is set before Restart so that the restarted game begins at level 3.
        Main.level = 3;
        Game.Restart();
        GameStats.spawnCounterMax = 1; // a level of one platform before the boss
        Game.Run("click UI Play", "touch 540", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 100");
    }

    [Fact]
    public void OnEveryThirdLevelTheSkipCohortSkipsALostBoss()
    {
        ReachTheBossOfLevelThree("Skip boss level");
        // In the skip cohort the boss lid keeps moving; without the cohort it stays at scale 0.
        Transform lid = ((RingsBoss)GamePlay.Instance.rings).openers[0].lid1;
        Game.Run("frames 30");
        float opened = lid.localScale.x;
        Game.Run("frames 180");
        Assert.NotEqual(opened, lid.localScale.x);

        // A lost boss on level 3 offers Skip instead of Retry. Skipping plays a video ad and wins
        // level 4.
        Game.PassPlatform(early: 1);
        Game.Run("frames 30");
        Assert.True(Engine.Find("SkipButton").activeSelf);
        Assert.False(Engine.Find("RetryButton").activeSelf);
        string output = Game.Run("click EndGame Skip");
        Assert.Contains("JavaInf: video ad VIDEO_AD_1", output);
        Assert.Contains("[state Won | mode Classic | level 4", output);

        ReachTheBossOfLevelThree(null);
        Game.Run("frames 200");
        Assert.Equal(0f, ((RingsBoss)GamePlay.Instance.rings).openers[0].lid1.localScale.x);
        Game.PassPlatform(early: 1);
        Game.Run("frames 30");
        Assert.False(Engine.Find("SkipButton").activeSelf);
        Assert.True(Engine.Find("RetryButton").activeSelf);
    }

    [Fact]
    public void TheMidGameScreenGoesOnWithAnAdOrFiveMoreSpheres()
    {
        // Continue shows an interstitial and keeps the one sphere. WatchRV plays a video and adds
        // five, making 6.
        foreach (string choice in new[] { "Continue", "WatchRV" })
        {
            Game.Start();
            Game.Run("click UI Play", "touch 540", "frames 1");
            while (!Engine.Find("MidGame").activeSelf && GameStats.state != State.Ended)
            {
                Game.PassPlatform();
                Game.Run("frames 100");
            }
            string output = Game.Run("click MidGame " + choice, "frames 40");
            Assert.Contains(choice == "Continue" ? "interstitial shown" : "rewarded video watched", output);
            Assert.False(Engine.Find("MidGame").activeSelf);
            Assert.True(GamePlay.Instance.player.isMoving);
            Assert.Equal(choice == "Continue" ? 1 : 6, GameStats.spheresCount);
        }
    }
}

/*
 * Checks the menu screens against saved state: skin and background choice with their level and
 * video locks, the settings bar with its store and GDPR calls, the lives bar, daily rewards and
 * the Taptic sample scene. Each test opens with a fresh Game.Start, and Game.Restart reloads the
 * same PlayerPrefs file to show what persists. Store and video outcomes come from VoodooSauce's
 * test flags and environment variables.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChosenSkinsAndBackgroundsAreWornAndLockedOnesWaitForTheirLevelOrAVideo()
    {
        Game.Start();
        Assert.Contains("open skins", Game.Run("click Menu Skins"));
        // At level 1, Skin3 waits for level 3 and Skin4 for a rewarded video, and choosing the
        // locked Skin3 leaves skin 0.
        Assert.Equal("Level 3", Game.Text("Skin3Title"));
        Assert.Equal("Watch AD", Game.Text("Skin4Title"));
        Game.Run("click Skins Set Skin3");
        Assert.Equal(0, Main.skin);

        // A video closed early keeps Skin4 locked. A watched one unlocks it, hides its setter and
        // wears it as skin index 3.
        VoodooSauce.closesNextVideoEarlyForTest = true;
        Assert.Contains("closed early", Game.Run("click Skins SetWatchRV Skin4"));
        Assert.True(Game.Find<SkinsButton>("Skin4").isLocked);
        Assert.Equal(0, Main.skin);
        Assert.Contains("rewarded video watched", Game.Run("click Skins SetWatchRV Skin4"));
        Assert.Equal(3, Main.skin);
        Assert.True(Game.Find<UnityEngine.UI.Image>("Skin4Setter").enabled == false && !Game.Find<SkinsButton>("Skin4").isLocked);
        Game.Run("click Skins ActivateBackground");
        Assert.False(Engine.Find("SkinsList").activeSelf);
        Assert.Equal("Level 2", Game.Text("Background2Title"));
        // Background3 unlocks by video and is stored as background index 2.
        Game.Run("click Skins BgSetWatchRV Background3");
        Assert.Equal(2, Main.background);

        Material worn = GamePlay.Instance.sphereColorMaterial;
        Assert.Contains("open menu", Game.Run("click Skins Back"));
        // Leaving the screen destroys the old sphere material, which Unity's equality then reports
        // as null. The spheres wear the gold skin, and the platform meshes take GameStats.color.
        Assert.True(worn == null);
        Assert.Equal("Skin Gold", GamePlay.Instance.allSpheres[0].mesh.material.name);
        Assert.Equal(GameStats.color, GamePlay.Instance.platform.meshes[0].material.color);
        Assert.Equal("Background 3", Game.Find<SpriteRenderer>("Background").sprite.name);

        // The skin, the unlock and the background all survive a restart through PlayerPrefs.
        Game.Restart();
        Game.Run("click Menu Skins");
        Assert.False(Game.Find<SkinsButton>("Skin4").isLocked);
        Assert.Equal("Skin Gold", GamePlay.Instance.allSpheres[0].mesh.material.name);
        Assert.Equal("Background 3", Game.Find<SpriteRenderer>("Background").sprite.name);
    }

    [Fact]
    public void SettingsToggleSoundMusicAndVibrationAndReachTheStore()
    {
        // VOODOO_GDPR set to 1 makes GDPR apply, so the GDPR button shows; the variable is cleared
        // afterwards. The purchase fails because VoodooSauce declines unless
        // paysNextPurchaseForTest is set.
        Environment.SetEnvironmentVariable("VOODOO_GDPR", "1");
        Game.Start();
        Assert.Contains("open menu,settingsbar", Game.Run("click SettingsBar Show"));
        Assert.True(Engine.Find("GDPRButton").activeSelf);
        Assert.Contains("GDPR settings shown", Game.Run("click SettingsBar ShowGDPR"));
        Assert.Contains("nothing to restore", Game.Run("click SettingsBar RestorePurchase"));
        Assert.Contains("not paid", Game.Run("click SettingsBar BuyNoAds"));
        Environment.SetEnvironmentVariable("VOODOO_GDPR", null);

        Game.Run("click SettingsBar ToggleSound", "click SettingsBar ToggleMusic", "click SettingsBar ToggleVibrate");
        Assert.Equal("sound off", Game.Find<UnityEngine.UI.Image>("SoundButton").sprite.name);
        Assert.Equal("vibrate off", Game.Find<UnityEngine.UI.Image>("VibrateButton").sprite.name);
        Assert.DoesNotContain("open", Game.Run("click SettingsBar Hide").Replace("open menu", ""));

        Game.Restart();
        Game.Run("click SettingsBar Show");
        // After the restart, sound and vibration stay off while music reads on and plays: no
        // Sound: or vibrate lines appear. The score report is refused because no user is signed
        // in.
        Assert.Equal("music on", Game.Find<UnityEngine.UI.Image>("MusicButton").sprite.name);
        string output = Game.Run("click UI Play", "touch 540", "frames 30", "contact 0 Gap", "frames 30");
        Assert.Contains("Music: music", output);
        Assert.DoesNotContain("Sound:", output);
        Assert.DoesNotContain("vibrate", output);
        Assert.Contains("Social: report 0 to score refused", output);
        Assert.Contains("no leaderboard", Game.Run("click Menu Leaderboards"));
    }

    [Fact]
    public void TheLivesBarShowsTheLivesAndAsksTheStoreForMore()
    {
        Game.Start();
        Assert.Contains("livesbar", Game.Run("click LivesBar Show"));
        Assert.Equal("0", Game.Text("LivesCount"));
        Assert.Contains("purchase of buylifes failed", Game.Run("click LivesBar BuyMoreLives"));
        Assert.DoesNotContain("livesbar", Game.Run("click LivesBar Hide"));
    }

    [Fact]
    public void DailyRewardsGiveMoreEachDayUntilTheSeventh()
    {
        Game.Start();
        Assert.Contains("dailyrewards", Game.Status());
        // The first claim gives 50 diamonds, and a restart on the same day does not offer the
        // rewards again.
        Game.Run("click DailyRewards Claim");
        Assert.Equal(50, Main.diamonds);
        Game.Restart();
        Assert.DoesNotContain("dailyrewards", Game.Status());

        DailyRewards daily = Game.Find<DailyRewards>("DailyRewards");
        int[] gifts = { 100, 250, 500, 750, 1000, 1500 };
        for (int day = 2; day <= 7; day++)
        {
            // Moving the stored timestamp a day back makes the next start offer the following day
            // and dims the day before to 0.25 alpha. The gifts rise from 100 on day 2 to 1500 on
            // day 7.
            daily.timestamp = DateTime.Now.AddDays(-1);
            Game.Restart();
            Assert.Contains("dailyrewards", Game.Status());
            Assert.Equal(0.25f, Game.Find<CanvasGroup>("Day" + (day - 1)).alpha);
            Assert.Equal(1f, Game.Find<CanvasGroup>("Day" + day).alpha);
            Game.Run("frames 20");
            Assert.NotEqual(Color.white, Game.Find<UnityEngine.UI.Image>("Day" + day).color);
            int before = Main.diamonds;
            Game.Run("click DailyRewards Claim");
            Assert.Equal(gifts[day - 2], Main.diamonds - before);
        }
        // After the seventh day, no reward is offered.
        daily.timestamp = DateTime.Now.AddDays(-1);
        Game.Restart();
        Assert.DoesNotContain("dailyrewards", Game.Status());

        // Keys written straight into PlayerPrefs do not change the day or the timestamp as the
        // component reports them.
        PlayerPrefs.SetInt("DailyRewards-day", 5);
        Assert.Equal(1, daily.day);
        PlayerPrefs.SetString("DailyRewards-timestamp", DateTime.Now.ToBinary().ToString());
        Assert.Equal(DateTime.MinValue, daily.timestamp);
    }

    [Fact]
    public void LockedButtonsOpenByLevelOrOnceByVideo()
    {
        Game.Start();
        // Main.level 3 opens the level-locked Skin3 and Background2 but not Skin5 or Background4,
        // and Skin4 still needs a video.
        Main.level = 3;
        Game.Run("click Menu Skins");
        Assert.False(Game.Find<SkinsButton>("Skin3").isLocked);
        Assert.True(Game.Find<SkinsButton>("Skin5").isLocked);
        Assert.True(Game.Find<SkinsButton>("Skin4").ShouldWatchRV());
        Assert.False(Game.Find<BackgroundButton>("Background2").isLocked);
        Assert.True(Game.Find<BackgroundButton>("Background4").isLocked);
        // Unlock removes the need for a video, and Background1 never needs one.
        Game.Find<BackgroundButton>("Background3").Unlock();
        Assert.False(Game.Find<BackgroundButton>("Background3").ShouldWatchRV());
        Assert.False(Game.Find<BackgroundButton>("Background1").ShouldWatchRV());
    }

    [Fact]
    public void TheTapticSampleAndTallScreensWork()
    {
        Game.Start();
        string output = Game.Run("click TapticSample OnImpactClick 2", "click TapticSample OnNotificationClick 1", "click TapticSample OnSelectionUpdate");
        Assert.Contains("impact 2\n", output);
        Assert.Contains("notification 1\n", output);
        Assert.Contains("selection\n", output);
        // Floor contacts report a hit count: 0 after 5 frames and 9 after 60.
        Assert.Contains("hit :0", Game.Run("frames 5", "contact SampleBall Floor"));
        Assert.Contains("hit :9", Game.Run("frames 55", "contact SampleBall Floor"));
        Game.Run("click SampleBall Retey");
        // Retey puts the ball back at height 105.
        Assert.Equal(105f, Engine.Find("SampleBall").transform.position.y);
        Assert.Contains("SceneManager: load scene Taptic Sample", Game.Run("click SceneLoadButton"));
        Assert.Equal(60f, Camera.main.fieldOfView);

        // A 2340-high screen at start widens the field of view to 69 and moves Score to -98.
        // Restoring 1920 after the restart leaves the values that the tall start set.
        Screen.height = 2340;
        Game.Restart();
        Screen.height = 1920;
        Assert.Equal(69f, Camera.main.fieldOfView);
        Assert.Equal(-98f, Game.Find<RectTransform>("Score").anchoredPosition.y);
    }
}

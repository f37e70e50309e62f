// The game's scene and prefabs, built in code as the editor would hold them; art and sound are blank placeholders.
using System.Linq;
using System.Reflection;
using Lean.Localization;
using TapticPlugin;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The parent is set with worldPositionStays false, so x, y and z are local to the parent. The
    /// layer is set on this object alone.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f, int layer = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.layer = layer;
        return go;
    }

    /// <summary>
    /// Every interface object carries a RectTransform, which is what lets later lines cast its
    /// transform to RectTransform. Objects passed active false start hidden, and so do all their
    /// children in the hierarchy.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static TextMeshProUGUI Label(string name, GameObject parent, bool active = true)
    {
        return Ui(name, parent, active).AddComponent<TextMeshProUGUI>();
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        return Ui(name, parent, active).AddComponent<Image>();
    }

    /// <summary>
    /// The trigger flag decides which messages Host.Contact sends for this collider: trigger
    /// messages or collision messages.
    /// </summary>
    static Collider Col(GameObject go, bool trigger)
    {
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = trigger;
        return c;
    }

    static MeshRenderer Mesh(GameObject go, Material material)
    {
        MeshRenderer m = go.AddComponent<MeshRenderer>();
        m.material = material;
        return m;
    }

    static ParticleSystem Particles(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A root-level prefab that carries only a TextMeshPro, used for floating labels.
    /// </summary>
    static TextMeshPro WorldLabel(string name)
    {
        return Prefab(Obj(name, null)).AddComponent<TextMeshPro>();
    }

    /// <summary>
    /// Registers the object with Engine.Prefab and returns it unchanged, so the call can wrap
    /// object creation inline.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Engine.Prefab(go);
        return go;
    }

    static Material Mat(string name, float r, float g, float b)
    {
        return new Material(name) { color = new Color(r, g, b) };
    }

    // Builds the scene and wakes it, as a scene load does.
    public static void Load()
    {
        // The flag is raised before any object is made. Every object and reference below is in
        // place before Engine.Awaken runs at the end.
        Engine.loading = true;
        // Order matters: skins[0] colours the sphere prefab and the balls, and skins[i] goes to
        // skin button i.
        Material[] skins = { Mat("Skin White", 1f, 1f, 1f), Mat("Skin Red", 0.9f, 0.2f, 0.2f), Mat("Skin Blue", 0.2f, 0.4f, 0.9f), Mat("Skin Gold", 0.9f, 0.75f, 0.2f), Mat("Skin Neon", 0.3f, 1f, 0.5f) };
        Material platformMaterial = Mat("Platform", 0.5f, 0.5f, 0.5f), obstacleMaterial = Mat("Obstacle", 0.3f, 0.3f, 0.35f), ringMaterial = Mat("Ring", 1f, 1f, 1f);

        // Sound
        GameObject soundBase = Prefab(Obj("SoundBase", null));
        SoundBase sound = soundBase.AddComponent<SoundBase>();
        sound.audioSource = soundBase.AddComponent<AudioSource>();
        sound.musicSource = Obj("Music", soundBase).AddComponent<AudioSource>();
        sound.musicSource.clip = new AudioClip { name = "music" };
        // Every single-AudioClip public field of SoundBase gets a blank clip named after the
        // field. The array fields combo and stairDestroy do not match this filter, so they are
        // filled separately.
        foreach (FieldInfo f in typeof(SoundBase).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sound, new AudioClip { name = f.Name });
        sound.combo = new[] { new AudioClip { name = "combo" } };
        sound.stairDestroy = new[] { new AudioClip { name = "stairDestroy" } };
        // Registers the prefab under the resource path "Prefabs/SoundBase".
        Resources.assets["Prefabs/SoundBase"] = soundBase;

        // The snake
        GameObject sphereObject = Prefab(Obj("Sphere", null, layer: 11));
        Sphere sphere = sphereObject.AddComponent<Sphere>();
        sphere.mesh = Mesh(sphereObject, skins[0]);
        sphere.trail = sphereObject.AddComponent<TrailRenderer>();
        sphere.rigid = sphereObject.AddComponent<Rigidbody>();
        sphere.coll = Col(sphereObject, false);
        sphere.explodeParticles = Particles("Explosion", sphereObject);
        sphere.explodeParticlesRenderer = sphere.explodeParticles.gameObject.AddComponent<ParticleSystemRenderer>();
        sphere.feverParticles = Particles("Fever", sphereObject);
        sphere.TESTING_trackingPoint = Obj("TrackingPoint", sphereObject).AddComponent<SpriteRenderer>();

        GameObject playerObject = Prefab(Obj("Player", null));
        Player player = playerObject.AddComponent<Player>();
        player.sphere_prefab = sphereObject;
        player.snake = Obj("Snake", playerObject).AddComponent<Snake>();
        // Snake.Follow reads this parent's position as the head of the snake.
        player.snake.parent = player;
        player.snake.countLabel = Obj("Count", playerObject, y: 1f).AddComponent<TextMeshPro>();

        // A platform: balls to collect, a booster, an obstacle, a gap, and the jump towards the ring
        GameObject platformObject = Prefab(Obj("Platform", null));
        Platform platform = platformObject.AddComponent<Platform>();
        // The ground sits 24 units along z, under the balls, booster, obstacles and gap placed
        // below.
        platform.meshes = new[] { Mesh(Obj("Ground", platformObject, z: 24f), platformMaterial) };
        platform.winParticles = Particles("WinParticles", platformObject);
        platform.sphereToCollects = new SphereToCollect[10];
        for (int i = 0; i < 10; i++)
        {
            // The x value i % 3 - 1 cycles through -1, 0 and 1, while z runs from 5 to 14. For
            // example, Ball4 (i = 3) is at x -1, z 8. The index equals the array slot that
            // Snake.HitSphereToCollect uses to hide the ball.
            GameObject ball = Obj("Ball" + (i + 1), platformObject, i % 3 - 1f, 0f, 5f + i, 9);
            Col(ball, true);
            platform.sphereToCollects[i] = ball.AddComponent<SphereToCollect>();
            platform.sphereToCollects[i].mesh = Mesh(ball, skins[0]);
            platform.sphereToCollects[i].index = i;
        }
        Col(Obj("Booster", platformObject, 0f, 0f, 16f, 9), true);
        for (int i = 0; i < 4; i++)
        {
            // Obstacles alternate between x -1.2 and 1.2 at z 19, 21, 23 and 25. Each gets a solid
            // collider on layer 9, handed to Obstacle.coll, which Explode disables.
            GameObject obstacleObject = Obj("Obstacle" + (i + 1), platformObject, i % 2 == 0 ? -1.2f : 1.2f, 0f, 19f + i * 2f, 9);
            Mesh(obstacleObject, obstacleMaterial);
            obstacleObject.AddComponent<Obstacle>().coll = Col(obstacleObject, false);
        }
        // The Gap is a trigger on layer 14 at z 28. Jump is a solid collider at z 34, and JumpEnd
        // is a trigger three units up at z 37, both on layer 8.
        Col(Obj("Gap", platformObject, 1.2f, 0f, 28f, 14), true);
        Col(Obj("Jump", platformObject, 0f, 0f, 34f, 8), false);
        Col(Obj("JumpEnd", platformObject, 0f, 3f, 37f, 8), true);

        // Rings
        GameObject gemObject = Prefab(Obj("Gem", null));
        Gem gem = gemObject.AddComponent<Gem>();
        gem.plusGem_prefab = WorldLabel("PlusGem").gameObject;
        gem.collectParticles_prefab = Prefab(Obj("Collect", null));
        gem.collectParticles_prefab.AddComponent<ParticleSystem>();
        gem.coll = Col(gemObject, true);
        gem.mesh = Mesh(Obj("GemMesh", gemObject), ringMaterial);
        // One Plus label is shared as hitRing_label by every ring built through Ring.
        GameObject plus = WorldLabel("Plus").gameObject;

        // Builds any Rings type with the same layout: a root with Gems, a trigger Attractor,
        // InParticles and a Rotator. Under the Rotator sits RingBody, which holds HoleCenter,
        // Hole, RingCollider, RingSurface and Spike. The RingCollider points back to its ring
        // through ringBase.
        T Ring<T>(string name) where T : Rings, new()
        {
            GameObject root = Prefab(Obj(name, null));
            T rings = root.AddComponent<T>();
            rings.gem_prefab = gemObject;
            rings.hitRing_label = plus;
            rings.gems = Obj("Gems", root);
            rings.attractor = Obj("Attractor", root).AddComponent<GravityAttractor>();
            Col(rings.attractor.gameObject, true);
            rings.inParticles = Particles("InParticles", root);
            rings.rotator = Obj("Rotator", root).transform;
            rings.ring = Obj("RingBody", rings.rotator.gameObject).transform;
            rings.holeCenter = Obj("HoleCenter", rings.ring.gameObject).transform;
            rings.hole = Mesh(Obj("Hole", rings.ring.gameObject), ringMaterial);
            rings.hole.gameObject.AddComponent<HoleLayerChanger>();
            Col(rings.hole.gameObject, true);
            GameObject checker = Obj("RingCollider", rings.ring.gameObject);
            rings.checker = Col(checker, true);
            checker.AddComponent<RingCollider>().ringBase = rings;
            // The solid surface lies half a unit below the ring body. The Spike beside it is solid
            // too, on layer 9 like the obstacles.
            Col(Obj("RingSurface", rings.ring.gameObject, y: -0.5f), false);
            Col(Obj("Spike", rings.ring.gameObject, 2f, 0.5f, 0f, 9), false);
            rings.ringRotation = true;
            return rings;
        }

        RingsBoss boss = Ring<RingsBoss>("BossRing");
        boss.openers = new HoleOpener[2];
        for (int i = 0; i < 2; i++)
        {
            // The openers sit at x -1 and 1 (i * 2 - 1). Each has two lids at x -0.26 and 0.26.
            boss.openers[i] = Obj("Opener" + (i + 1), boss.ring.gameObject, i * 2f - 1f).AddComponent<HoleOpener>();
            boss.openers[i].lid1 = Obj("Lid1", boss.openers[i].gameObject, -0.26f).transform;
            boss.openers[i].lid2 = Obj("Lid2", boss.openers[i].gameObject, 0.26f).transform;
        }

        // The world
        Camera camera = Obj("Main Camera", null, 0f, 2.5f, -5.5f).AddComponent<Camera>();
        // Camera.main is assigned directly, so anything reading it gets this camera.
        Camera.main = camera;
        GameObject gamePlayObject = Obj("GamePlay", null);
        GamePlay gamePlay = gamePlayObject.AddComponent<GamePlay>();
        gamePlay.platform_prefab = platformObject;
        gamePlay.player_prefab = playerObject;
        // Only one ring shape prefab is listed. The funnel ring and the boss ring are separate
        // prefabs.
        gamePlay.ringShapes_prefabs = new GameObject[] { Ring<Rings>("Ring").gameObject };
        gamePlay.ringBossFunnel_prefab = Ring<RingsFunnel>("FunnelRing").gameObject;
        gamePlay.ringBoss_prefab = boss.gameObject;
        gamePlay.plusFever_prefab = WorldLabel("PlusFever").gameObject;
        gamePlay.mainCamera = camera;
        gamePlay.speedParticles = Particles("Speed", camera.gameObject);
        gamePlay.speedFeverParticles = Particles("SpeedFever", camera.gameObject);
        gamePlay.skins = skins;
        // Four sprites, Background 1 to 4, one for each of the four background buttons made below.
        gamePlay.backgrounds = Enumerable.Range(1, 4).Select(i => new Sprite { name = "Background " + i }).ToArray();
        gamePlay.background = Obj("Background", null, z: 60f).AddComponent<SpriteRenderer>();
        gamePlay.feverColorTexture = new Texture { name = "Fever" };
        gamePlay.feverColor = new Color(0.21f, 0.77f, 1f);
        gamePlay.obstacleMaterial = obstacleMaterial;
        gamePlay.obstaclefeverColor = new Color(1f, 0.3f, 0.3f);
        gamePlay.tutorial = Obj("Tutorial", null).AddComponent<Tutorial>();
        gamePlay.tutorial.gesture = Obj("Gesture", gamePlay.tutorial.gameObject).AddComponent<SpriteRenderer>();
        GameObject events = Obj("EventSystem", null);
        gamePlay.eventSystem = events.AddComponent<EventSystem>();
        gamePlay.inputModule = events.AddComponent<StandaloneInputModule>();

        // The interface
        GameObject canvas = Ui("Canvas", null);
        CameraFix cameraFix = canvas.AddComponent<CameraFix>();
        cameraFix.main = camera;
        cameraFix.canvasScaler = canvas.AddComponent<CanvasScaler>();

        GameObject progressObject = Ui("ProgressBar", canvas);
        ProgressBar progress = progressObject.AddComponent<ProgressBar>();
        progress.canvasGroup = progressObject.AddComponent<CanvasGroup>();
        progress.deadFlag = (RectTransform)Ui("DeadFlag", progressObject).transform;
        progress.scoreABLabel = Label("ScoreAB", progressObject);
        progress.diamondsABLabel = Label("DiamondsAB", progressObject);
        progress.scoreLabel = Label("Score", progressObject);
        progress.levelFromLabel = Label("LevelFrom", progressObject);
        progress.levelToLabel = Label("LevelTo", progressObject);
        progress.levelTitle = Label("LevelTitle", progressObject);
        // The level-win and challenge labels start hidden; the other progress labels start shown.
        progress.levelWinLabel = Label("LevelWin", progressObject, false);
        progress.challengeLabel = Label("ChallengeLabel", progressObject, false);
        progress.challengeWinParticles = Particles("ChallengeWin", progressObject);
        // Ten separators, each cast to RectTransform, which Ui guarantees.
        progress.separators = Enumerable.Range(1, 10).Select(i => (RectTransform)Ui("Separator" + i, progressObject).transform).ToArray();
        progress.gradient = new Gradient { colors = new[] { new Color(1f, 0.8f, 0.2f), new Color(0.3f, 0.9f, 0.4f) } };
        progress.fill = Img("Fill", progressObject);

        GameObject bossObject = Ui("BossBar", canvas);
        BossBar bossBar = bossObject.AddComponent<BossBar>();
        bossBar.canvasGroup = bossObject.AddComponent<CanvasGroup>();
        bossBar.fill = Img("BossFill", bossObject);

        GameObject uiObject = Ui("UI", canvas);
        UI ui = uiObject.AddComponent<UI>();
        ui.raycaster = uiObject.AddComponent<GraphicRaycaster>();
        ui.crossraycaster = Ui("CrossPromo", uiObject).AddComponent<GraphicRaycaster>();

        ui.menu = Ui("Menu", uiObject);
        MenuUI menu = ui.menu.AddComponent<MenuUI>();
        menu.raycaster = ui.menu.AddComponent<GraphicRaycaster>();
        menu.scoreBestLabel = Label("MenuScoreBest", ui.menu);
        // The level-complete label starts hidden and is localized under the key "level complete".
        menu.levelComplete = Label("LevelComplete", ui.menu, false).gameObject;
        menu.levelComplete.AddComponent<LeanLocalizedTextMeshPro>().TranslationName = "level complete";
        menu.playButton = Ui("PlayButton", ui.menu);
        menu.challengesButton = Ui("ChallengesButton", ui.menu);
        menu.leaderboardsButton = Ui("LeaderboardsButton", ui.menu);
        menu.settingsButton = Ui("SettingsButton", ui.menu);
        menu.swipeToStart = Ui("SwipeToStart", ui.menu);
        // These two buttons carry nothing but their RectTransform.
        Ui("Lives Button", ui.menu);
        Ui("SkinsButton", ui.menu);

        // The settings bar starts inactive and is handed to the menu. Its name is one of Host's
        // panels, so it appears under "open" whenever it is active.
        GameObject settingsObject = Ui("SettingsBar", uiObject, false);
        menu.settingsBar = settingsObject;
        SettingsBar settings = settingsObject.AddComponent<SettingsBar>();
        settings.shadow = Img("SettingsShadow", settingsObject);
        GameObject group = Ui("CanvasGroup", settingsObject);
        settings.canvasGroup = group.AddComponent<CanvasGroup>();
        settings.GDPRButton = Ui("GDPRButton", group);
        settings.soundImage = Img("SoundButton", group);
        // The sound button object and the sound image are the same object.
        settings.soundButton = settings.soundImage.gameObject;
        settings.musicImage = Img("MusicButton", group);
        settings.vibrateImage = Img("VibrateButton", group);
        settings.restorePurchaseButton = Ui("RestorePurchaseButton", group);
        Ui("No Ads Button", group);
        settings.soundOn = new Sprite { name = "sound on" };
        settings.soundOff = new Sprite { name = "sound off" };
        settings.musicOn = new Sprite { name = "music on" };
        settings.musicOff = new Sprite { name = "music off" };
        settings.vibrateOn = new Sprite { name = "vibrate on" };
        settings.vibrateOff = new Sprite { name = "vibrate off" };

        GameObject livesObject = Ui("LivesBar", uiObject, false);
        LivesBar lives = livesObject.AddComponent<LivesBar>();
        lives.shadow = Img("LivesShadow", livesObject);
        lives.canvasGroup = Ui("LivesGroup", livesObject).AddComponent<CanvasGroup>();
        lives.livesCount = Label("LivesCount", lives.canvasGroup.gameObject);

        ui.skins = Ui("Skins", uiObject, false);
        SkinsUI skinsUI = ui.skins.AddComponent<SkinsUI>();
        skinsUI.skinsBg = Img("SkinsTab", ui.skins);
        skinsUI.skinsText = Label("SkinsText", skinsUI.skinsBg.gameObject);
        skinsUI.backgroundBg = Img("BackgroundsTab", ui.skins);
        skinsUI.backgroundText = Label("BackgroundsText", skinsUI.backgroundBg.gameObject);
        skinsUI.activeColor = Color.white;
        skinsUI.disabledColor = Color.grey;
        skinsUI.skinsObject = Ui("SkinsList", ui.skins);
        skinsUI.backgroundObject = Ui("BackgroundsList", ui.skins);
        // The lengths of these arrays set the number of skin and background buttons. skinLevels
        // must not be longer than skins, because skins[i] is read for each skin button.
        int[] skinLevels = { 0, 0, 3, -1, 10 }, backgroundLevels = { 0, 2, -1, 5 };
        skinsUI.buttons = new SkinsButton[skinLevels.Length];
        for (int i = 0; i < skinLevels.Length; i++)
        {
            GameObject go = Ui("Skin" + (i + 1), skinsUI.skinsObject);
            SkinsButton b = skinsUI.buttons[i] = go.AddComponent<SkinsButton>();
            b.index = i;
            b.levelUnlocked = skinLevels[i];
            b.title = Label("Skin" + (i + 1) + "Title", go);
            b.background = go.AddComponent<Image>();
            b.padlock = Img("Skin" + (i + 1) + "Padlock", go);
            b.setter = Img("Skin" + (i + 1) + "Setter", go);
            b.sphere = Mesh(Ui("Skin" + (i + 1) + "Sphere", go), skins[i]);
        }
        skinsUI.bgButtons = new BackgroundButton[backgroundLevels.Length];
        for (int i = 0; i < backgroundLevels.Length; i++)
        {
            GameObject go = Ui("Background" + (i + 1), skinsUI.backgroundObject);
            BackgroundButton b = skinsUI.bgButtons[i] = go.AddComponent<BackgroundButton>();
            b.index = i;
            b.levelUnlocked = backgroundLevels[i];
            b.title = Label("Background" + (i + 1) + "Title", go);
            b.background = go.AddComponent<Image>();
            b.padlock = Img("Background" + (i + 1) + "Padlock", go);
            b.setter = Img("Background" + (i + 1) + "Setter", go);
        }

        ui.challenges = Ui("Challenges", uiObject, false);
        ChallengesUI challenges = ui.challenges.AddComponent<ChallengesUI>();
        // Sixteen challenge buttons, all sharing the same done colour.
        challenges.buttons = new ChallengesButton[16];
        for (int i = 0; i < 16; i++)
        {
            GameObject go = Ui("Challenge" + (i + 1), ui.challenges);
            ChallengesButton b = challenges.buttons[i] = go.AddComponent<ChallengesButton>();
            b.colorDone = new Color(0.3f, 0.9f, 0.4f);
            b.background = go.AddComponent<Image>();
            b.title = Label("Challenge" + (i + 1) + "Title", go);
        }
        challenges.shadow = Img("ChallengeShadow", ui.challenges, false);
        // The popup starts hidden. Host reports it as open only while both it and Challenges are
        // active.
        challenges.popup = Ui("Popup", ui.challenges, false);
        challenges.title = Label("PopupTitle", challenges.popup);
        challenges.description = Label("PopupDescription", challenges.popup);

        ui.midGame = Ui("MidGame", uiObject, false);
        MidGameUI midGame = ui.midGame.AddComponent<MidGameUI>();
        midGame.raycaster = ui.midGame.AddComponent<GraphicRaycaster>();
        midGame.normalView = Ui("NormalView", ui.midGame);
        // The normal view starts shown and the AbTest view hidden.
        midGame.abTestView = Ui("AbTestView", ui.midGame, false);
        midGame.watchButton = Ui("MidWatchButton", ui.midGame);
        midGame.radial = Img("MidRadial", ui.midGame);

        ui.endGame = Ui("EndGame", uiObject, false);
        EndGameUI endGame = ui.endGame.AddComponent<EndGameUI>();
        endGame.scoreBestLabel = Label("EndScoreBest", ui.endGame);
        GameObject revive = Ui("Revive", ui.endGame);
        // The revive button links back to the end-game screen. InApp receives the same revive
        // button further down.
        ReviveButton reviveButton = endGame.reviveButton = revive.AddComponent<ReviveButton>();
        reviveButton.parent = endGame;
        reviveButton.livesCount = Label("ReviveLivesCount", revive);
        reviveButton.livesTitle = Label("ReviveLivesTitle", revive);
        reviveButton.watchButton = Ui("WatchButton", revive);
        reviveButton.buyButton = Ui("BuyButton", revive);
        reviveButton.radial = Img("ReviveRadial", revive);
        endGame.retryButton = Ui("RetryButton", ui.endGame);
        endGame.skipButton = Ui("SkipButton", ui.endGame);

        GameObject dailyObject = Ui("DailyRewards", uiObject, false);
        DailyRewards daily = ui.dailyRewards = dailyObject.AddComponent<DailyRewards>();
        daily.currentColor = new Color(1f, 0.8f, 0.2f);
        // Seven days, each with its own image and its own CanvasGroup on the same object.
        daily.daysBg = new Image[7];
        daily.daysCanvasGroup = new CanvasGroup[7];
        for (int i = 0; i < 7; i++)
        {
            daily.daysBg[i] = Img("Day" + (i + 1), dailyObject);
            daily.daysCanvasGroup[i] = daily.daysBg[i].gameObject.AddComponent<CanvasGroup>();
        }

        InApp inApp = Obj("InApp", null).AddComponent<InApp>();
        inApp.livesBar = lives;
        inApp.reviveButton = reviveButton;

        // The Taptic plugin's sample
        GameObject sample = Obj("TapticSample", null, y: 100f);
        sample.AddComponent<SampleUI>();
        GameObject sampleBall = Obj("SampleBall", sample, y: 5f);
        sampleBall.AddComponent<Rigidbody>();
        sampleBall.AddComponent<AudioSource>();
        Col(sampleBall, false);
        sampleBall.AddComponent<SampleBall>().se = new AudioClip { name = "se" };
        Col(Obj("Floor", sample), false);
        GameObject loadButton = Ui("SceneLoadButton", sample);
        // The load button has a Button, so a plain "click SceneLoadButton" works on it.
        loadButton.AddComponent<Button>();
        loadButton.AddComponent<SceneLoadButton>().sceneName = "Taptic Sample";

        // This runs last, after every reference above has been set.
        Engine.Awaken();
    }
}

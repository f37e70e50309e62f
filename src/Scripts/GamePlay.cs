using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Lean.Localization;

public class GamePlay : MonoBehaviour {

    public static GamePlay Instance;
    public GameObject plusFever_prefab;

    [Header("PREFABS")]
    public GameObject platform_prefab;
    public GameObject platformLong_prefab;
    public GameObject player_prefab;
    public GameObject[] ring_prefabs;
    public GameObject[] ringColor_prefabs;
    public GameObject[] ringDouble_prefabs;
    public GameObject[] ringShapes_prefabs;
    public GameObject ringBoss_prefab;
    public GameObject ringBossFunnel_prefab;

    [Header("SETUP")]
    public Tutorial tutorial;
    public Camera mainCamera;
    public ParticleSystem speedParticles;
    public ParticleSystem speedFeverParticles;
    public Color[] platformColors;

    [Header("GAME")]
    public Material[] skins;
    public Sprite[] backgrounds;
    public SpriteRenderer background;
    public Texture feverColorTexture;
    [HideInInspector]public Material sphereColorMaterial;
    public Material obstacleMaterial;
    [HideInInspector]public Color normalColor;
    public Color feverColor;
    [HideInInspector] public Color obstacleNormalColor;
    public Color obstaclefeverColor;

    [HideInInspector]public Platform platform;
    [HideInInspector]public Player player;
    [HideInInspector]public Rings rings;
    [HideInInspector]public List<Sphere> allSpheres;
    Color feverColorOrigin;
    Color normalColorOrigin;
    public float followSpeed = 40;

    public EventSystem eventSystem;
    public StandaloneInputModule inputModule;

    bool isPaused;
    Vector3 touchPosition;
    Vector3 touchPositionOrigin;
    Vector3 playerPositionOrigin;
    bool isTouchDown;

    void Awake() {
        Instance = this;
        obstacleNormalColor = obstacleMaterial.color;
    }

    void Start() {
        UpdateBackground();
        UpdateSkin();
    }

    public void UpdateBackground() {
        background.sprite = backgrounds[Main.background];
    }

    public void UpdateSkin() {
        Destroy(sphereColorMaterial); // the last skin's copy: all that wore it get the new one below
        sphereColorMaterial = new Material(skins[Main.skin]);
        normalColor = sphereColorMaterial.color;
        normalColorOrigin = normalColor;
        feverColorOrigin = feverColor;
        if(platform != null && platform.sphereToCollects != null) {
            foreach(SphereToCollect sphereToCollect in platform.sphereToCollects) {
                if(sphereToCollect != null) {
                    sphereToCollect.mesh.material = sphereColorMaterial;
                }
            }
        }
        if (allSpheres != null) {
            foreach(Sphere sphere in allSpheres) {
                if(sphere != null) {
                    sphere.mesh.material = sphereColorMaterial;
                    sphere.explodeParticlesRenderer.material = sphereColorMaterial;
                }
            }
        }
        GetColor();
        if (platform != null) {
            platform.UpdateColor();
        }
        if (rings != null) {
            rings.UpdateColor();
        }
    }

    public void GetColor() {
        if (TESTING.Instance != null && GameStats.spawnCounter < TESTING.Instance.platformColors.Count && GameStats.spawnCounter < TESTING.Instance.randomColors.Length && TESTING.Instance.randomColors[GameStats.spawnCounter] == false) {
            GameStats.color = TESTING.Instance.platformColors[GameStats.spawnCounter];
            return;
        }

        System.Random rng = new System.Random(Main.level + GameStats.spawnCounter);

        if(Main.skin < 4) {
            float rand;
            if (Main.skin == 0) {
                rand = (float)rng.NextDouble() * 360f;
                while (rand > 150f / 2) {
                    if (rand >= 320f / 2) {
                        break;
                    }
                    rand = (float)rng.NextDouble() * 360f;
                }
            } else if (Main.skin == 1) {
                rand = 30f + (float)rng.NextDouble() * 250f;
            } else if (Main.skin == 2) {
                rand = (float)rng.NextDouble() * 360f;
                rand = (float)rng.NextDouble() * 360f;
                while (rand > 60f / 2) {
                    if (rand >= 160f / 2) {
                        break;
                    }
                    rand = (float)rng.NextDouble() * 360f;
                }
            } else if(Main.skin == 3) {
                rand = (float)rng.NextDouble() * 360f;
                while (rand > 380f / 2) {
                    if (rand >= 560f / 2) {
                        break;
                    }
                    rand = (float)rng.NextDouble() * 360f;
                }
            } else {
                rand = (float)rng.NextDouble() * 360f;
            }
            GameStats.color = Color.HSVToRGB(rand / 360f, .65f, .85f);
        } else {
            GameStats.color = Color.HSVToRGB(0.2f + (float)rng.NextDouble() * 0.5f, .65f, .85f);
        }
    }

    public void UpdateABTest() {
    }

    public void DestroyAll() {
        if(platform != null) {
            Destroy(platform.gameObject);
        }
        if(player != null) {
            Destroy(player.gameObject);
        }
        if(rings != null) {
            Destroy(rings.gameObject);
        }
        foreach (Sphere sphere in allSpheres) {
            if(sphere != null) {
                sphere.Despawn();
            }
        }
        allSpheres.Clear();
    }

    public void Reset() {
        DestroyAll();
        GetColor();
        sphereColorMaterial.color = normalColor;
        obstacleMaterial.DOKill();
        obstacleMaterial.color = obstacleNormalColor;
        mainCamera.transform.position = new Vector3(0, 2.5f, -5.5f);
        GameStats.Reset(GameStats.state == State.Won);
        GameStats.spawnCounterTotal = 0;
        ProgressBar.Instance.Reset();
        BossBar.Instance.Reset();
        GameStats.state = State.Initial;
        CreateBulk();
    }

    public void ResetWin() {
        GetColor();
        sphereColorMaterial.color = normalColor;
        obstacleMaterial.DOKill();
        obstacleMaterial.color = obstacleNormalColor;
        GameStats.Reset(true);
        ProgressBar.Instance.Reset();
        BossBar.Instance.Reset();
    }

    public void Play() {
        if (GameStats.state == State.Won) {
            Reset();
        }
            
        if (GameStats.spawnCounter == 1 && Main.level == 1) {
            tutorial.Show();
            player.StartMoving(true);
        } else {
            player.StartMovingImmidiately();
            player.isMoving = true;
        }

        GameStats.state = State.Starting;
        SoundBase.PlayBackgroundMusic();
        VoodooSauce.OnGameStarted();
    }

    public void PlayChallenge() {

        player.StartMoving(false);
        GameStats.state = State.Starting;
    }

    public void Revive() {
        bool isFever = GameStats.isFever;
        DestroyAll();
        GameStats.spawnCounter--;
        GameStats.spawnCounterTotal--;
        mainCamera.transform.position = new Vector3(0, 2.5f, -5.5f + GameStats.spawnCounterTotal * 48f);
        GameStats.ResetRevive();
        ProgressBar.Instance.Reset();
        ProgressBar.Instance.UpdateProgress((float)GameStats.spawnCounter / GameStats.spawnCounterMax, false);
        CreateBulk();
        if (isFever) {
            SetFever();
        }
        player.StartMoving(true);
        GameStats.state = State.Starting;
        SoundBase.PlayBackgroundMusic();
        VoodooSauce.OnGameStarted();
    }

    public void ShowFSAd() {
        if ( GameStats.spawnCounter==7) {
            UI.Instance.midGame.SetActive(true);
            JavaInf.ShowVideoAd("VIDEO_AD_1");
            Debug.Log("system.out GamePlay ShowFSAd midGame...............");
        }  
        else {
            player.StartMovingImmidiately();
            speedParticles.Play();
        }
    }

    public void ContinuePlaying() {
        DOVirtual.DelayedCall(0.5f, player.StartMovingImmidiately).OnComplete(speedParticles.Play);

    }

    public void ContinuePlayingAdd5Balls() {
        player.CreateSpheres(5,false);
        DOVirtual.DelayedCall(0.5f, player.StartMovingImmidiately).OnComplete(speedParticles.Play);
    }
        


    public void CreateBulk() {
        GetColor();
        isTouchDown = false;
        Vector3 position = Vector3.forward * (GameStats.spawnCounterTotal * 48f);
        Quaternion rotation = Quaternion.Euler(-45f, 0f, 0f);
        platform = Instantiate(platform_prefab, position, Quaternion.identity).GetComponent<Platform>();
        player = Instantiate(player_prefab, new Vector3(0f, 0f, 0.5f) + position, Quaternion.identity).GetComponent<Player>();
        allSpheres.Clear();
        if (GameStats.spheresIn == 0) {
            player.CreateSpheres(1, true);
        } else {
            player.CreateSpheres(GameStats.spheresIn, false);
        }
        GameStats.spheresIn = 0;
        GameStats.spawnCounter++;
        GameStats.spawnCounterTotal++;
        if (GameStats.spawnCounter == GameStats.spawnCounterMax + 1) {
            GameStats.isFinish = true;
            ProgressBar.Instance.Hide();
            BossBar.Instance.Show();
            rings = Instantiate(ringBoss_prefab, new Vector3(0f, 2.7f, 47f) + position, rotation).GetComponent<Rings>();
        } else if (GameStats.spawnCounter == GameStats.spawnCounterMax) {
            rings = Instantiate(ringBossFunnel_prefab, new Vector3(0f, 2.7f, 47f) + position, rotation).GetComponent<Rings>();
        } else {
            rings = Instantiate(ringShapes_prefabs[UnityEngine.Random.Range(0, ringShapes_prefabs.Length)], new Vector3(0f, 2.7f, 47f) + position, rotation).GetComponent<Rings>();
        }
        
    }

    public void MoveToNextPlatform() {
        speedParticles.Stop();
        
        if (rings is RingsFunnel) {
            GameStats.ringMissed = true;
            GameStats.feverCounter = 0;
        }

        platform.Explode();
        player.Explode();
        rings.MoveOnNext();

        mainCamera.transform.DORotate(new Vector3(32.5f, 0f, 0f), 0.75f).SetLoops(2, LoopType.Yoyo);
        mainCamera.transform.DOBlendableMoveBy(Vector3.up * 3.25f, 0.75f).SetLoops(2, LoopType.Yoyo);
        mainCamera.transform.DOBlendableMoveBy(Vector3.forward * 9.45f, 1.5f);
        SoundBase.PlayOneShot(SoundBase.Instance.whoosh);

        if (!GameStats.ringMissed) {
            GameStats.feverCounter++;
        } else {
            GameStats.feverCounter = 0;
        }

        GameStats.spheresToCollectCount = 0;
        GameStats.ringMissed = false;
        GameStats.isFever = false;
        CreateBulk();

        if (GameStats.feverCounter > 0) {

            if (!TESTING.removeFever) {
                TextMeshPro plus = Instantiate(plusFever_prefab, mainCamera.transform.position + Vector3.forward * 5.5f + Vector3.up, Quaternion.identity).GetComponent<TextMeshPro>();
                plus.transform.localScale = Vector3.zero;
                plus.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.15f).SetEase(Ease.OutBack);
                plus.transform.DOBlendableMoveBy(new Vector3(0, 1f, 5), 1f);
                plus.DOFade(0f, 0.3f).SetDelay(0.5f);
                plus.text = LeanLocalization.GetTranslationText("FEVER!");
                Destroy(plus.gameObject, 1f);
            }

            
            DOVirtual.DelayedCall(0.5f, SetFever);
        } else {
            UnsetFever();
        }
        DOVirtual.DelayedCall(1.5f, ShowFSAd);

    }

    public void SetFever() {
        GameStats.isFever = true;
        player.SetFever();
        ProgressBar.Instance.ShowFever();
        sphereColorMaterial.DOColor(feverColor, 0.25f);
    }

    public void UnsetFever() {
        obstacleMaterial.DOKill();
        obstacleMaterial.color = obstacleNormalColor;
        sphereColorMaterial.DOColor(normalColor, 0.25f).SetDelay(0.5f);
        ProgressBar.Instance.HideFever();
    }

    public void CheckEnd() {

        if (GameStats.spheresCount == 0) {
            if (GameStats.spheresIn == 0) {
                Invoke("EndGame", 0.25f);
            } else if (GameStats.spawnCounter <= GameStats.spawnCounterMax) {
                if (GameStats.type == GameType.ChallengeFnish) {
                    GameStats.score += 1;
                    ProgressBar.Instance.UpdateChallenge();
                }
                ProgressBar.Instance.UpdateProgress((float)GameStats.spawnCounter / GameStats.spawnCounterMax, true);
                if (GameStats.type == GameType.Classic || GameStats.spawnCounter != GameStats.spawnCounterMax) {
                    MoveToNextPlatform();
                } else if (GameStats.score < GameStats.challengeToScore) {
                    Invoke("EndGame", 0.25f);
                } else {
                    Invoke("ChallengeWon", 0.25f);
                }
            } else if (GameStats.isFinish && BossBar.Instance.isDone) {
                WinGame();
            } else {
                Invoke("EndGame", 0.25f);
               
            }  
        } 
    }
        

    public void WinGame() {

        if (GameStats.state == State.Won) {
            return;
        }
        SoundBase.StopBackgroundMusic();
        VoodooSauce.OnGameFinished(true, GameStats.score);
        Main.level++;
        if (GameStats.score > Main.scoreBest) {
            Main.scoreBest = GameStats.score;
        }
#if UNITY_IPHONE || UNITY_ANDROID
        Main.ReportScore();
        Main.ReportLevel();
#endif
        SoundBase.PlayOneShot(SoundBase.Instance.gameWin);
        for (int i = 0; i < allSpheres.Count; i++) {
            if (allSpheres[i] != null) {
                allSpheres[i].Invoke("Explode", i * 0.025f);
            }
        }
        rings.MoveDown(true);
        platform.winParticles.Play();
        GameStats.state = State.Won;

        UI.Instance.ShowWin();
        ProgressBar.Instance.Win();
    }

    public void EndGame() {
        JavaInf.ShowVideoAd("VIDEO_AD_1");
        Debug.Log("system.out GamePlay EndGame ShowVideoAd VIDEO_AD_1...............");
        SoundBase.StopBackgroundMusic();
        VoodooSauce.OnGameFinished(false, GameStats.score);
        mainCamera.DOShakePosition(0.25f, 0.25f, 25, 90f, true);
        if (Main.vibrate) {
			UnityEngine.Handheld.Vibrate();
        }
        SoundBase.PlayOneShot(SoundBase.Instance.gameLose);
        GameStats.state = State.Ended;
        if (GameStats.type == GameType.Classic) {
            if (GameStats.score > Main.scoreBest) {
                Main.scoreBest = GameStats.score;
            }
            UI.Instance.ShowEnd();
            rings.MoveDown(!player.followCam);
            ProgressBar.Instance.PlaceDeadFlag();
#if UNITY_IPHONE || UNITY_ANDROID
            Main.ReportScore();
#endif
        } else {
            ChallengeLose();
        }
    }

    public void ChallengeWon() {
        rings.MoveDown(!player.followCam);
        GameStats.state = State.Ended;
        ProgressBar.Instance.ShowChallengeWin();
        Main.ChallengeWin(GameStats.challengeIndex);
        ChallengesUI.showWinAnimation = true;
        UI.Instance.Invoke("BackToChallenge", 2f);
    }

    public void ChallengeLose() {
        rings.MoveDown(!player.followCam);
        ProgressBar.Instance.ShowChallengeFail();
        UI.Instance.Invoke("BackToChallenge", 2f);
    }

    void Update() {
        if(player == null || GameStats.state == State.Ended || GameStats.state == State.Won) {
            return;
        }
        if (player.followCam) {
            Vector3 cameraTarget = new Vector3(0f, 2.5f, 0f);
            cameraTarget.z = -6f + player.transform.position.z;
            mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, cameraTarget, followSpeed * Time.smoothDeltaTime);
        }

        touchPosition = Vector3.one;
        
        bool inputDetected = Input.touchCount > 0;
        if (inputDetected) {
            touchPosition = Input.GetTouch(0).position;
        }

		if (!isPaused) {
            player.Move();
        }
        
        if (!inputDetected) {
            isTouchDown = false;
            return;
        } else {
            if(isPaused == true) {
                return;
            }

            touchPosition.z = 5.5f;
            Vector3 touchScreenToWorld = mainCamera.ScreenToWorldPoint(touchPosition);
            touchScreenToWorld.x *= 1.5f;
            if (!isTouchDown) {
                isTouchDown = true;
                touchPositionOrigin = touchScreenToWorld;
                playerPositionOrigin = player.transform.position;
            }

            if (GameStats.state == State.Initial) {
                return;
            }
            if (GameStats.state == State.Starting) {
                tutorial.Hide();
                GameStats.state = State.Playing;
            }

            float clampMoveX;
            if (player.snake2 != null) {
                clampMoveX = Mathf.Clamp(playerPositionOrigin.x + (touchScreenToWorld.x - touchPositionOrigin.x), -1.45f, 1.45f);
            } else {
                clampMoveX = Mathf.Clamp(playerPositionOrigin.x + (touchScreenToWorld.x - touchPositionOrigin.x), -1.75f, 1.75f);
            }

            Vector3 newPosition = player.transform.position;
            newPosition.x = Mathf.Lerp(newPosition.x, clampMoveX, 45f * Time.smoothDeltaTime);

            player.transform.position = newPosition;
        }
    }

}

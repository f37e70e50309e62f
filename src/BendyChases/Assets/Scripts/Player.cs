/*
 * Moves the snake's head forward along z on each Move call while it is moving, then has its Snake
 * follow. CreateSpheres draws spheres from the pool at the head, adds each one to both the snake
 * and GamePlay's list, and counts it in GameStats.spheresCount. Every sphere that reaches the ring
 * or misses it is spent through HitRingIn or MissRingIn. When that count falls to zero, GamePlay
 * checks for the end of the run.
 */
using UnityEngine;
using DG.Tweening;
using EZ_Pooling;

// Player is the head of the snake: it runs forward along z, GamePlay steers it sideways, and its Snake follows.

public class Player : MonoBehaviour
{
    public Snake snake;
    public Snake snake2;
    public GameObject sphere_prefab;
    public float speed = 8f;
    public bool followCam = true;
    public bool isMoving;
    /// <summary>
    /// While this is set, Move skips the forward step but still calls snake.Follow, so the spheres
    /// keep tracking the head.
    /// </summary>
    public bool CHEAT_isMoving;
    private bool waitsForTouch;

    #region Moving

    public void Move()
    {
        if (waitsForTouch && GameStats.state == State.Playing) // the first touch starts it
        {
            waitsForTouch = false;
            isMoving = true;
        }
        if (isMoving && !CHEAT_isMoving)
            transform.position += Vector3.forward * speed * Time.deltaTime;
        snake.Follow();
    }

    public void StartMoving(bool waitForTouch)
    {
        waitsForTouch = waitForTouch;
        isMoving = !waitForTouch;
    }

    public void StartMovingImmidiately()
    {
        waitsForTouch = false;
        isMoving = true;
    }

    #endregion

    public void CreateSpheres(int count, bool isNewGame)
    {
        if (isNewGame) // the count starts over with a game's first sphere
            GameStats.spheresCount = 0;

        for (int i = 0; i < count; i++)
        {
            var sphere = EZ_PoolManager.Spawn(sphere_prefab.transform, transform.position, Quaternion.identity).GetComponent<Sphere>();
            sphere.Reset(snake);
            snake.spheres.Add(sphere);
            GamePlay.Instance.allSpheres.Add(sphere);
            GameStats.spheresCount++;
        }
        // The first sphere of the list is marked as first after every batch, even when count is 0
        // and spheres are already there.
        if (snake.spheres.Count > 0)
            snake.spheres[0].SetFirst();
        snake.Follow();
    }

    public void Explode()
    {
        Destroy(gameObject);
    }

    public void SetFever()
    {
        foreach (var sphere in snake.spheres)
            sphere.feverParticles.Play();
        GamePlay.Instance.obstacleMaterial.DOColor(GamePlay.Instance.obstaclefeverColor, 0.25f);
    }

    #region Ring

    public void HitRingIn()
    {
        GameStats.spheresIn++;
        if (GameStats.type == GameType.Classic)
        {
            // With combo 3 a sphere adds 3, or 6 in fever; the combo then rises, so three spheres
            // in a row add 3, 4 and 5.
            GameStats.score += GameStats.isFever ? GameStats.combo * 2 : GameStats.combo;
            ProgressBar.Instance.UpdateScore();
        }
        if (!TESTING.removePlus)
            GamePlay.Instance.rings.ShowPlus(transform.position.x);
        GameStats.combo++;
        SoundBase.PlayOneShot(SoundBase.Instance.hitRingIn);
        if (GameStats.spheresIn == 1) // the spheres after the first one in can meet the gems
            GamePlay.Instance.rings.SpawnGems();
        SpendSphere();
    }

    public void MissRingIn()
    {
        GameStats.ringMissed = true;
        GameStats.combo = 1;
        SoundBase.PlayOneShot(SoundBase.Instance.missRing);
        SpendSphere();
    }

    public void SpendSphere()
    {
        GameStats.spheresCount--;
        // Only the sphere that brings the count exactly to zero triggers the end check.
        if (GameStats.spheresCount == 0)
            GamePlay.Instance.CheckEnd();
    }

    #endregion
}

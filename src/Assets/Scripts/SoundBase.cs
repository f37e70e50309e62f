/*
 * Plays the game's sound effects and background music through two AudioSources, honoring sound and
 * music switches kept in PlayerPrefs. Static methods reach the object through Instance, which
 * creates it from a Resources prefab on first use. The time-lock variants share a key set with the
 * TimeUnlock coroutine, so the same clip or array cannot replay until its lock time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundBase : MonoBehaviour
{
    public static SoundBase _Instance;
    public AudioSource audioSource;
    public AudioSource musicSource;
    bool _hasSound;
    bool _hasMusic;

    public AudioClip springFlip;
    public AudioClip[] combo;
    public AudioClip[] stairDestroy;
    public AudioClip click;
    public AudioClip gameLose;
    public AudioClip gameWin;
    public AudioClip diamond;
    public AudioClip unlock;
    public AudioClip error;
    public AudioClip spike;
    public AudioClip colorChange;
    public AudioClip diamondsWin;
    public AudioClip hitObstacle;
    public AudioClip hitRingIn;
    public AudioClip missRing;
    public AudioClip whoosh;
    public AudioClip hitSpikes;
    public AudioClip collect;
    public AudioClip missionWin;
    public AudioClip missionClaim;

    /// <summary>
    /// The first access instantiates "Prefabs/SoundBase" at the origin and caches its component,
    /// and later accesses return the cached one.
    /// </summary>
    public static SoundBase Instance { get { return _Instance ?? (_Instance = (Instantiate(Resources.Load("Prefabs/SoundBase"), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<SoundBase>()); } }

    /// <summary>
    /// Setting either switch writes 1 or 0 to PlayerPrefs and saves at once so the choice survives
    /// restarts, while reading uses the cached field.
    /// </summary>
    public bool hasSound
    {
        get { return _hasSound; }
        set
        {
            _hasSound = value;
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool hasMusic
    {
        get { return _hasMusic; }
        set
        {
            _hasMusic = value;
            PlayerPrefs.SetInt("Music", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        // With nothing saved, sound starts on and music starts off.
        _hasSound = PlayerPrefs.GetInt("Sound", 1) == 1;
        _hasMusic = PlayerPrefs.GetInt("Music", 0) == 1;

        // Keeps the single object, with its clips and locks, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public static bool IsSoundEnabled()
    {
        return Instance.hasSound;
    }

    public static bool IsMusicEnabled()
    {
        return Instance.hasMusic;
    }

    public static void PlayBackgroundMusic()
    {
        // Turning hasMusic off later does not stop a track that is already playing, so
        // StopBackgroundMusic is needed for that.
        if (!IsMusicEnabled())
        {
            return;
        }
        Instance.musicSource.Play();
    }

    public static void StopBackgroundMusic()
    {
        Instance.musicSource.Stop();
    }

    /// <summary>
    /// Hash codes of the clips or clip arrays that are locked right now.
    /// </summary>
    HashSet<int> timeLock = new HashSet<int>();

    public static void PlayOneShotTimeLock(AudioClip ac, float time)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        // The clip's hash code is the key, so with time 0.5 a second call 0.2 s later is dropped.
        var key = ac.GetHashCode();
        if (!Instance.timeLock.Contains(key))
        {
            Instance.audioSource.PlayOneShot(ac);
            Instance.StartCoroutine(Instance.TimeUnlock(time, key));
        }
    }

    public static void PlayOneShotTimeLock(AudioClip[] array, float time)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        // The whole array is one key, so playing any clip from it locks them all. Random.Range's
        // upper bound is exclusive, which means the array must be non-empty.
        var key = array.GetHashCode();
        if (!Instance.timeLock.Contains(key))
        {
            Instance.audioSource.PlayOneShot(array[Random.Range(0, array.Length)]);
            Instance.StartCoroutine(Instance.TimeUnlock(time, key));
        }
    }

    public static void PlayOneShotTimeLock(AudioClip ac, float time, float volume)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        var key = ac.GetHashCode();
        if (!Instance.timeLock.Contains(key))
        {
            Instance.audioSource.PlayOneShot(ac, volume);
            Instance.StartCoroutine(Instance.TimeUnlock(time, key));
        }
    }

    /// <summary>
    /// The key is added before the first yield, so the lock holds as soon as StartCoroutine
    /// returns. WaitForSeconds uses scaled time, so with Time.timeScale at 0 the lock stays.
    /// </summary>
    public IEnumerator TimeUnlock(float time, int item)
    {
        timeLock.Add(item);
        yield return new WaitForSeconds(time);
        timeLock.Remove(item);
    }

    /// <summary>
    /// These variants take no lock, so overlapping calls stack.
    /// </summary>
    public static void PlayOneShot(AudioClip ac, float volume)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        Instance.audioSource.PlayOneShot(ac, volume);
    }

    public static void PlayOneShot(AudioClip[] array, float volume)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        Instance.audioSource.PlayOneShot(array[Random.Range(0, array.Length)], volume);
    }

    public static void PlayOneShot(AudioClip ac)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        Instance.audioSource.PlayOneShot(ac);
    }

    public static void PlayOneShot(AudioClip[] array)
    {
        if (!IsSoundEnabled())
        {
            return;
        }
        Instance.audioSource.PlayOneShot(array[Random.Range(0, array.Length)]);
    }
}

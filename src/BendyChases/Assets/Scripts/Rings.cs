/*
 * Animates a ring obstacle and removes it. Start hides the attractor and sets up endless DOTween
 * loops that swing the rotator about Y or Z and may turn the ring. Hit, SpawnGems and ShowPlus add
 * particles, gems and a floating combo label. MoveOnNext, MoveDown and Explode replace or add
 * tweens that carry the ring away, and the first and last then destroy it.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Rings : MonoBehaviour
{
    public GameObject gem_prefab;
    public GameObject hitRing_label;
    public GameObject gems;

    public GravityAttractor attractor; 
    public ParticleSystem inParticles;
    public Transform rotator;
    public Transform ring;
    public MeshRenderer hole;
    public MeshRenderer hole2;
    public Collider checker;
    public Transform holeCenter;
    public Vector3 centerOffset;
    public int index;
    public bool sideRotation;
    public bool ringRotation;

    #region Unique start up formations

    /// <summary>
    /// A coin flip picks a Y or Z swing for the rotator.
    /// </summary>
    public virtual void Start()
    {
        if (attractor != null)
            attractor.gameObject.SetActive(false);

        if (UnityEngine.Random.Range(0, 2) == 0) // Regular side rotation
            AddSideRotation();
        else // Regular side rotation on z
            AddSideZRotation();

        AddRingRotation();
        UpdateColor();
    }

    /// <summary>
    /// Writing through .material gives each assigned renderer its own material copy.
    /// </summary>
    public void UpdateColor()
    {
        var color = GameStats.color;
        if (hole != null)
            hole.material.color = color;
        if (hole2 != null)
            hole2.material.color = color;
    }

    public void AddSideRotation()
    {
        sideRotation = true;
        float time = Random.Range(2f, 4f);
        float angle = Random.Range(10f, 25f);
        // Index 1 or 3 swings less, from 5 to 15 degrees.
        if (index == 1 || index == 3)
            angle = Random.Range(5f, 15f);
        var r = rotator.localRotation;
        // Starting at -angle and yoyo-tweening to +angle swings both ways; for example, angle 20
        // and time 3 swing between -20 and 20, taking 3 s per leg.
        r.eulerAngles = new Vector3(0, -angle, 0);
        rotator.localRotation = r;
        if (Random.Range(0, 2) == 0)
        {
            rotator.DOLocalRotate(new Vector3(0, angle, 0), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
        else
        {
            rotator.DOLocalRotate(new Vector3(0, angle, 0), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }

    public void AddSideZRotation() // Z
    {
        float time = Random.Range(1.5f, 3f);
        float angle = Random.Range(10f, 25f);
        var r = rotator.localRotation;
        r.eulerAngles = new Vector3(0, 0, -angle);
        rotator.localRotation = r;
        if (Random.Range(0, 2) == 0)
        {
            rotator.DOLocalRotate(new Vector3(0, 0, angle), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
        else
        {
            rotator.DOLocalRotate(new Vector3(0, 0, angle), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }

    public void AddRingRotation()
    {
        if (!ringRotation)
            return;
        if (index == 1 || index == 3)
        {
            var time = Random.Range(5f, 10f);
            var angle = Random.Range(0f, 360f);
            bool front = Random.Range(0, 2) == 0;
            if (front)
                angle = Random.Range(45f, 135f);
            else
                angle = Random.Range(-45f, -135f);
            // Index 1 and 3 start sideways at 90 or -90 degrees and swing to a target on that
            // side, for example from 90 to 120 and back.
            ring.localRotation = Quaternion.Euler(0, !front ? -90 : 90, 0);
            ring.DOLocalRotate(new Vector3(0f, angle, 0f), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
        else
        {
            if (Random.Range(0, 2) == 0)
            {
                var time = Random.Range(5f, 10f);
                var angle = Random.Range(0, 2) != 0 ? -360f : 360f;
                // LocalAxisAdd with Incremental loops adds a full turn on each loop, so the ring
                // spins one way at a constant speed.
                ring.DOLocalRotate(new Vector3(0f, angle, 0f), time, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            }
            else
            {
                var time = Random.Range(5f, 10f);
                var angle = Random.Range(0f, 360f);
                // RotateMode.Fast takes the shortest way, so from 0 a target of 300 swings 60
                // degrees the other way.
                ring.DOLocalRotate(new Vector3(0f, angle, 0f), time, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
        }
    }

    #endregion

    #region Aftermath of passing

    public void SpawnGems()
    {
        // Places three gems at height 1.9 in ring space, each at a random XZ point within radius
        // 2.
        for (int i = 0; i < 3; i++)
        {
            Vector3 pos = new Vector3(0, 1.9f, 0);
            int attemptToPlace = 0;
            do
            {
                attemptToPlace++;
                var plusPos = Random.insideUnitCircle * 2f;
                pos.x = plusPos.x;
                pos.z = plusPos.y;
            } while (attemptToPlace < 10 && Physics.CheckSphere(ring.TransformPoint(pos), 0.65f, 512)); // layer 9
            CreateGem(pos);
        }
    }

    public void CreateGem(Vector3 position)
    {
        var gem = Instantiate(gem_prefab, ring);
        gem.transform.localPosition = position;
    }

    /// <summary>
    /// Floats "+combo" at posX: it pops in over 0.3 s and rises 2 units over 1 s. From 0.5 s it
    /// fades and grows to 1.5, and it is destroyed at 1 s.
    /// </summary>
    public void ShowPlus(float posX)
    {
        var go = Instantiate(hitRing_label);
        var plus = go.GetComponent<TextMeshPro>();

        var color = plus.color;
        color.a = 1;
        plus.color = color;

        plus.transform.SetParent(Camera.main.transform);
        plus.transform.position = new Vector3(posX, 4f, transform.position.z - 0.5f);
        plus.transform.localScale = Vector3.zero;
        plus.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        plus.transform.DOBlendableMoveBy(Vector3.up * 2f, 1f).SetEase(Ease.OutBack);
        plus.text = "+" + GameStats.combo;
        plus.DOFade(0, 0.3f).SetDelay(0.5f);
        plus.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.3f).SetDelay(0.5f);
        Destroy(go, 1f);
    }

    public virtual void Hit(Vector3 position)
    {
        inParticles.Play();
    }

    public void ShowDone()
    {
    }

    /// <summary>
    /// Disabling every child collider and the attractor stops spheres from scoring or being pulled
    /// while the ring leaves.
    /// </summary>
    public virtual void MoveOnNext()
    {
        if (checker != null)
            checker.enabled = false;
        foreach (var c in gameObject.GetComponentsInChildren<Collider>())
        {
            c.enabled = false;
        }
        if (attractor != null)
        {
            attractor.enabled = false;
            attractor.gameObject.SetActive(false);
        }
        // Killing the endless loops from Start first keeps them from fighting the rotations back
        // to zero.
        transform.DOKill();
        rotator.DOKill();
        rotator.DOLocalRotate(Vector3.zero, 0.5f);
        ring.DOKill();
        ring.DOLocalRotate(Vector3.zero, 1f);
        // Moves back 2.5 over 1 s, then up 5 and back 5 in 0.5 s; destruction at 2 s comes after
        // both moves.
        transform.DOBlendableMoveBy(new Vector3(0f, 0f, -2.5f), 1f);
        transform.DOBlendableMoveBy(new Vector3(0f, 5f, -5f), 0.5f).SetDelay(1f);
        rotator.DOBlendableMoveBy(-holeCenter.localPosition + centerOffset + (Vector3.forward * 0.25f), 1f);
        Destroy(gameObject, 2f);
    }

    /// <summary>
    /// Tilts 5 degrees about X while sinking to y -0.5, over 0.5 s when isOnRing is true and 1.5 s
    /// otherwise.
    /// </summary>
    public void MoveDown(bool isOnRing)
    {
        if (isOnRing)
        {
            transform.DOBlendableRotateBy(Vector3.right * 5f, 0.5f);
            transform.DOMoveY(-0.5f, 0.5f).SetEase(Ease.InSine);
        }
        else
        {
            transform.DOBlendableRotateBy(Vector3.right * 5f, 1.5f);
            transform.DOMoveY(-0.5f, 1.5f).SetEase(Ease.InSine);
        }
    }

    public virtual void Explode()
    {
        // Tips 45 degrees and drops to y -12 in 0.5 s, then is destroyed at 1 s.
        transform.DOKill();
        transform.DOBlendableRotateBy(Vector3.right * 45, 0.5f);
        transform.DOMoveY(-12f, 0.5f).SetEase(Ease.InSine);
        Destroy(gameObject, 1f);
    }

    #endregion
}

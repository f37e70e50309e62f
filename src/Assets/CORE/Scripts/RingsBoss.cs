/*
 * Boss ring variant whose Start sets up hole openers and rotations from the level number, and
 * whose hits feed the boss bar instead of running the base ring behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class RingsBoss : Rings
{
    int hitCount;

    bool exploded;

    public HoleOpener[] openers;

    public override void Start()
    {
        for(int i = 0; i < openers.Length; i++)
        {
            // Openers animate only for this cohort on every third level; in all other cases they
            // are kept open.
            if(VoodooSauce.GetPlayerCohort() == "Skip boss level" && Main.level % 3 == 0)
            {
                openers[i].Animate();
            }
            else
            {
                openers[i].KeepOpened();
            }
        }

        if (Main.level % 3 == 0)
        {
            // Range(0, 2) yields 0 or 1, so the rotation type is a coin flip; level 12, for
            // example, gets one of them plus the ring rotation.
            if (Random.Range(0, 2) == 0)
            {
                AddSideRotation();
            }
            else
            {
                AddSideZRotation();
            }
        }

        if (Main.level > 9)
        {
            AddRingRotation();
        }
    }

    public override void Hit(Vector3 position)
    {
        BossBar.Instance.UpdateProgress(true);
        hitCount++;
    }

    public override void MoveOnNext()
    {
        for (int i = 0; i < openers.Length; i++)
        {
            openers[i].KeepOpened();
        }

        if (inParticles != null)
        {
            inParticles.gameObject.SetActive(true);
            inParticles.Play();
        }

        base.MoveOnNext();
    }

    public override void Explode()
    {
        exploded = true;
        transform.DOKill();
        transform.DOBlendableRotateBy(Vector3.right * 90, 1.0f);
        transform.DOMoveY(-5, 0.5f).SetEase(Ease.InBack);
        // Destruction waits 1 s, matching the rotation, so the tilt and drop finish first.
        Destroy(gameObject, 1.0f);
    }
}

/*
 * A ring variant that, on start, adds a random side rotation on every third level and a ring spin
 * past level 9. It also plays its own exit animations: MoveOnNext disables all interaction, eases
 * the rotations back to zero and slides the object away before destroying it, while Explode tips
 * the object over and drops it.
 */
using UnityEngine;
using DG.Tweening;

public class RingsFunnel : Rings
{
    public override void Start()
    {
        if (Main.level % 3 == 0)
        {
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

    public void AddRingRotationSlow()
    {
        float time = Random.Range(5f, 10f);
        var sign = Random.Range(0, 2) == 0 ? 360 : -360;
        // A full turn lasts 5 to 10 s, runs in a random direction and loops forever.
        ring.DOLocalRotate(new Vector3(0, sign, 0), time, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
    }
    
    public override void MoveOnNext()
    {            
        if(checker != null)
        {
            checker.enabled = false;
        }

        var colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (var collider in colliders)
        {
            collider.enabled = false;
        }

        if(attractor != null)
        {
            attractor.enabled = false;
            attractor.gameObject.SetActive(false);
        }

        transform.DOKill();
        rotator.DOKill();
        rotator.DOLocalRotate(Vector3.zero, 0.5f);

        ring.DOKill();
        ring.DOLocalRotate(Vector3.zero, 1.0f);

        // The object moves down and back for 1 s, then up and further back for 0.5 s after a 1 s
        // delay; destruction at 2 s comes after both moves end.
        transform.DOBlendableMoveBy(new Vector3(0, -3, -3), 1.0f);

        transform.DOBlendableMoveBy(new Vector3(0, 6, -6), 0.5f).SetDelay(1.0f);

        rotator.DOBlendableMoveBy(-holeCenter.localPosition - Vector3.back * 0.5f, 1.0f);

        Destroy(gameObject, 2);
    }

    public override void Explode()
    {
        transform.DOKill();
        transform.DOBlendableRotateBy(Vector3.right * 90, 1.0f);
        transform.DOMoveY(-5, 0.5f).SetEase(Ease.InBack);
        Destroy(gameObject, 1.0f);
    }
}

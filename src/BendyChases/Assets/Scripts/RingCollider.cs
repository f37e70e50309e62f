/*
 * Scores a sphere entering this trigger: within 2.5 units of the ring centre it is a hit,
 * otherwise a miss, and either way it is exploded in.
 */
using UnityEngine;

public class RingCollider : MonoBehaviour
{
    public Rings ringBase;

    private void OnTriggerEnter(Collider other)
    {
        var sphere = other.gameObject.GetComponent<Sphere>();

        // Spheres that already exploded are ignored, so each is scored once.
        if (sphere.exploded)
            return;

        if (Vector3.Distance(sphere.transform.position, ringBase.ring.position) < 2.5f)
        {
            GamePlay.Instance.player.HitRingIn();
            ringBase.Hit(sphere.transform.position);
            sphere.ExplodeIn(missed: false);
        }
        else
        {
            GamePlay.Instance.player.MissRingIn();
            sphere.ExplodeIn(missed: true);
        }
    }
}

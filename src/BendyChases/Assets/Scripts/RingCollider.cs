using UnityEngine;

public class RingCollider : MonoBehaviour
{
    public Rings ringBase;

    private void OnTriggerEnter(Collider other)
    {
        var p = other.gameObject.GetComponent<Sphere>();

        if (p.exploded)
            return;

        if (Vector3.Distance(p.transform.position, ringBase.ring.position) < 2.5f)
        {
            GamePlay.Instance.player.HitRingIn();
            ringBase.Hit(p.transform.position);
            p.ExplodeIn(missed: false);
        }
        else
        {
            GamePlay.Instance.player.MissRingIn();
            p.ExplodeIn(missed: true);
        }
    }
}

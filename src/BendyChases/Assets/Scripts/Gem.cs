/*
 * Makes a pickup spin and bob forever, and collects it on any trigger contact. Collection runs
 * Hit, then Explode: Hit adds score, shows a floating "+N" label near the camera, and plays sound
 * and haptics. Explode then shrinks the gem, spawns particles and destroys it after half a second.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class Gem : MonoBehaviour
{
    public GameObject plusGem_prefab;
    public GameObject collectParticles_prefab;
    public Collider coll;
    public MeshRenderer mesh;

    void Start()
    {
        Vector3 v = Vector3.forward * 360;
        // Incremental looping adds another 360 degrees each cycle, so the spin never snaps back to
        // its start angle.
        mesh.transform.DOLocalRotate(v, 2.5f, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
        mesh.transform.DOLocalMoveY(0.5f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnTriggerEnter(Collider other)
    {
        Hit();
        Explode();
    }

    public void Hit()
    {
        // Each gem is worth 1 + level, so level 3 gives 4 points; the label on the "+" line uses
        // the same formula.
        GameStats.score += 1 + Main.level;
        ProgressBar.Instance.UpdateScore();

        if (!TESTING.removePlus)
        {
            var plus = Instantiate(plusGem_prefab, Camera.main.transform.position + new Vector3(1.25f, 3.25f, 10f), Quaternion.identity).GetComponent<TextMeshPro>();
            plus.text = "+" + (1 + Main.level).ToString();
            plus.transform.localScale = Vector3.zero;
            plus.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.15f).SetEase(Ease.OutBack);
            plus.transform.DOBlendableMoveBy(new Vector3(-0.1f, 0, -1), 1f);
            plus.DOFade(0, 0.3f).SetDelay(0.5f);
            Destroy(plus.gameObject, 1f);
        }

        SoundBase.PlayOneShot(SoundBase.Instance.diamond);
        TapticPlugin.TapticManager.Impact(TapticPlugin.ImpactFeedback.Midium);
    }

    public void Explode()
    {
        // The collider is turned off first so another trigger contact during the 0.5 s shrink
        // can't score the gem twice.
        coll.enabled = false;
        // Killing the spin and bob tweens keeps them from running alongside the scale-down.
        mesh.transform.DOKill();
        mesh.transform.DOScale(0, 0.5f);
        var tr = Instantiate(collectParticles_prefab.transform, transform.position, Quaternion.identity);
        // The particles go to the gem's parent with their world position kept, so destroying the
        // gem doesn't remove them.
        tr.SetParent(transform.parent, true);
        Destroy(gameObject, 0.5f);
    }
}

/*
 * Animates two hole lids by shrinking them on X while sliding them apart. Animate loops open and
 * close with random timings, and KeepOpened stops that loop and leaves both lids open.
 */
using UnityEngine;
using DG.Tweening;

public class HoleOpener : MonoBehaviour
{
    public Transform lid1;
    public Transform lid2;
    Sequence sequence;

    public void KeepOpened()
    {
        // Killing the looping sequence first keeps it from closing the lids again after these open
        // tweens run.
        if (sequence != null)
            sequence.Kill();
        float dur = 0.5f;
        lid1.DOScaleX(0f, dur);
        lid2.DOScaleX(0f, dur);
        lid1.DOLocalMoveX(-0.7f, dur);
        lid2.DOLocalMoveX(0.7f, dur);
    }

    public void Animate()
    {
        float moveTime = Random.Range(0.2f, 0.5f);
        float openTime = Random.Range(1f, 2f);
        float closedTime = Random.Range(0, 0.25f);
        sequence = DOTween.Sequence();
        sequence.Append(lid1.DOScaleX(0f, moveTime));
        sequence.Join(lid1.DOLocalMoveX(-0.7f, moveTime));
        sequence.Join(lid2.DOScaleX(0f, moveTime));
        sequence.Join(lid2.DOLocalMoveX(0.7f, moveTime));
        sequence.AppendInterval(openTime);
        sequence.Append(lid1.DOScaleX(0.52f, moveTime));
        sequence.Join(lid1.DOLocalMoveX(-0.26f, moveTime));
        sequence.Join(lid2.DOScaleX(0.52f, moveTime));
        sequence.Join(lid2.DOLocalMoveX(0.26f, moveTime));
        sequence.AppendInterval(closedTime);
        // A value of -1 repeats the open, wait, close, wait cycle forever.
        sequence.SetLoops(-1);
    }
}

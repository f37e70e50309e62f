using UnityEngine;
using DG.Tweening;

public class HoleOpener : MonoBehaviour
{
    public Transform lid1;
    public Transform lid2;
    Sequence sequence;

    public void KeepOpened()
    {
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
        float a = Random.Range(0.2f, 0.5f);
        float b = Random.Range(1f, 2f);
        float c = Random.Range(0, 0.25f);
        sequence = DOTween.Sequence();
        sequence.Append(lid1.DOScaleX(0f, a));
        sequence.Join(lid1.DOLocalMoveX(-0.7f, a));
        sequence.Join(lid2.DOScaleX(0f, a));
        sequence.Join(lid2.DOLocalMoveX(0.7f, a));
        sequence.AppendInterval(b);
        sequence.Append(lid1.DOScaleX(0.52f, a));
        sequence.Join(lid1.DOLocalMoveX(-0.26f, a));
        sequence.Join(lid2.DOScaleX(0.52f, a));
        sequence.Join(lid2.DOLocalMoveX(0.26f, a));
        sequence.AppendInterval(c);
        sequence.SetLoops(-1);
    }
}

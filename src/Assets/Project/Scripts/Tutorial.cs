/*
 * Shows a looping swipe hint: the gesture sprite slides between local x −1 and 1 while fading in,
 * and Hide stops the slide and fades it out before deactivating it.
 */
using UnityEngine;
using DG.Tweening;

public class Tutorial : MonoBehaviour
{
    public SpriteRenderer gesture;
    public Tweener slide;
    public bool isActive;

    void Start()
    {
        gesture.gameObject.SetActive(false);
        isActive = false;
    }

    public void Show()
    {
        isActive = true;
        gesture.gameObject.SetActive(true);
        Vector3 pos = gesture.transform.localPosition;
        pos.x = -1f;
        gesture.transform.localPosition = pos;

        // SetLoops(-1, Yoyo) repeats forever with 2s per leg; the handle is kept so Hide can kill
        // it.
        slide = gesture.transform.DOLocalMoveX(1f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        gesture.DOFade(1f, 0.5f);
    }

    public void Hide()
    {
        // Keeps Hide from touching slide before Show has created it.
        if (!isActive) return;
        slide.Kill();
        gesture.DOFade(0f, 0.5f).OnComplete(() => 
        {
            gesture.gameObject.SetActive(false);
        });
    }

}

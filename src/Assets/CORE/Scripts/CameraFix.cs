/*
 * On screens narrower than 9:16, such as a 1080x2340 display at about 0.46, this widens the camera
 * view, weights canvas scaling mostly toward height, and lowers the progress bar's score label if
 * a progress bar exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFix : MonoBehaviour
{
    public Camera main;
    public CanvasScaler canvasScaler;

    void Start()
    {
        if(main.aspect < (9.0f / 16.0f))
        {
            main.fieldOfView = 69;

            canvasScaler.matchWidthOrHeight = 0.9f;

            if (ProgressBar.Instance != null)
            {
                RectTransform rect = ProgressBar.Instance.scoreLabel.GetComponent<RectTransform>();
                Vector2 rectPos = rect.anchoredPosition;
                rectPos.y = -98;
                rect.anchoredPosition = rectPos;
            }            
        }
    }
}

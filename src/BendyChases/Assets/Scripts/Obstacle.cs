using UnityEngine;
using DG.Tweening;

// Obstacle stands on a platform: a sphere hitting it explodes, unless the snake is in fever and breaks it.

public class Obstacle : MonoBehaviour
{
    public Collider coll;

    public void Explode()
    {
        coll.enabled = false;
        transform.DOKill();
        transform.DOBlendableMoveBy(Vector3.up * 2f, 0.25f);
        transform.DOScale(0, 0.25f);
        Destroy(gameObject, 0.25f);

        if (GameStats.type == GameType.ChallengeDestroyObstacles)
        {
            GameStats.score += 1;
            ProgressBar.Instance.UpdateChallenge();
        }
    }
}

/*
 * Lays the snake's spheres along the trail the Player's position has left behind, one spacing
 * apart, the leading sphere first. Follow records the head's position, walks the recorded path to
 * place each sphere, and then trims points no sphere needs. The hit handlers react to pickups and
 * damage: they grow the snake through the Player's CreateSpheres, shrink it through SpendSphere,
 * and update challenge scores in GameStats.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using TapticPlugin;

// Snake keeps its spheres on the path its head (the Player) has taken, one spacing apart, the leading one first.

public class Snake : MonoBehaviour
{
    public Player parent;
    public List<Sphere> spheres;
    public List<Sphere> spheresInAir;
    public TextMeshPro countLabel;
    /// <summary>
    /// Sphere i sits i * spacing behind the head along the path. For example, sphere 3 sits 1.5
    /// units back.
    /// </summary>
    public float spacing = 0.5f;

    private List<Vector3> path = new List<Vector3>(); // where the head has been, the latest first

    public void Follow()
    {
        var head = parent.transform.position;
        // A point is added only when the head has moved more than 0.01 since the latest point, so
        // neighbouring points are always apart. This keeps the division on the interpolation line
        // from dividing by zero.
        if (path.Count == 0 || Vector3.Distance(path[0], head) > 0.01f)
            path.Insert(0, head);

        // Both values carry over from sphere to sphere. The wanted distance only grows with i, so
        // the walk never goes back along the path.
        int at = 0;         // the path point the walk has reached
        float walked = 0f;  // distance from the head to path[at]
        for (int i = 0; i < spheres.Count; i++)
        {
            float wanted = i * spacing;
            while (at + 1 < path.Count && walked + Vector3.Distance(path[at], path[at + 1]) < wanted)
            {
                walked += Vector3.Distance(path[at], path[at + 1]);
                at++;
            }
            Vector3 position;
            if (at + 1 < path.Count)
                position = path[at] + (path[at + 1] - path[at]) * ((wanted - walked) / Vector3.Distance(path[at], path[at + 1]));
            else // behind the path's start the snake lies straight
                position = path[at] + Vector3.back * (wanted - walked);
            spheres[i].UpdatePosition(position);
        }
        // Keeps the path up to the far end of the last segment in use and drops older points. The
        // trimmed part is later replaced by the straight tail.
        if (at + 2 < path.Count)
            path.RemoveRange(at + 2, path.Count - at - 2);

        countLabel.text = spheres.Count.ToString();
    }

    public void ChangePivot()
    {
        if (spheres.Count > 0)
            spheres[0].SetFirst();
    }

    #region Hits

    public void HitSphereToCollect(Vector3 position, int index)
    {
        // The index is the ball's slot in the current platform's array. The ball is deactivated
        // rather than destroyed.
        GamePlay.Instance.platform.sphereToCollects[index].gameObject.SetActive(false);
        GameStats.spheresToCollectCount++;
        SoundBase.PlayOneShot(SoundBase.Instance.collect);
        if (GameStats.type == GameType.ChallengeCollectBalls)
        {
            GameStats.score += 1;
            ProgressBar.Instance.UpdateChallenge();
        }
        // A ball adds one sphere and a booster adds five.
        Grow(1);
    }

    public void HitBooster(Vector3 position)
    {
        Grow(5);
    }

    private void Grow(int count)
    {
        parent.CreateSpheres(count, false);
        if (GameStats.type == GameType.ChallengeSnakeSize)
        {
            // In the snake-size challenge, the score is set to the current sphere count rather
            // than increased.
            GameStats.score = spheres.Count;
            ProgressBar.Instance.UpdateChallenge();
        }
    }

    public void HitObstacle()
    {
        SoundBase.PlayOneShot(SoundBase.Instance.hitObstacle);
        TapticManager.Impact(ImpactFeedback.Heavy);
        // The label is refreshed before SpendSphere, so it shows the count before the loss until
        // the next Follow.
        countLabel.text = spheres.Count.ToString();
        parent.SpendSphere();
    }

    public void HitSpike()
    {
        SoundBase.PlayOneShot(SoundBase.Instance.hitSpikes);
        parent.SpendSphere();
    }

    #endregion
}

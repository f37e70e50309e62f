using UnityEngine;
using DG.Tweening;

// Platform is one stretch of the level: balls to collect, boosters, obstacles, gaps and the jump towards its ring.

public class Platform : MonoBehaviour
{
    public SphereToCollect[] sphereToCollects;
    public MeshRenderer[] meshes;
    public ParticleSystem winParticles;

    void Start()
    {
        UpdateColor();
    }

    public void UpdateColor()
    {
        var color = GameStats.color;
        foreach (var mesh in meshes)
            mesh.material.color = color;
    }

    public void Explode()
    {
        transform.DOKill();
        transform.DOBlendableRotateBy(Vector3.right * 45, 0.5f);
        transform.DOMoveY(-12f, 0.5f).SetEase(Ease.InSine);
        Destroy(gameObject, 1f);
    }
}

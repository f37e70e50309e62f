using UnityEngine;

// SphereToCollect is a ball lying on a platform: a sphere of the snake that meets it makes the snake one longer.

public class SphereToCollect : MonoBehaviour
{
    public MeshRenderer mesh;
    public int index; // its place in Platform.sphereToCollects
}

/*
 * Pulls each Sphere inside this object's trigger toward its position every frame: trigger enter
 * and exit keep the set of spheres, and Update applies the pull.
 */
using System.Collections.Generic;
using UnityEngine;

public class GravityAttractor : MonoBehaviour
{
    public HashSet<Sphere> affectedSpheres;

    public float strengthOfAttraction = 2.5e14f;

    void Start()
    {
        affectedSpheres = new HashSet<Sphere>();
    }

    private void OnTriggerEnter(Collider other)
    {
        var sphere = other.gameObject.GetComponent<Sphere>();
        affectedSpheres.Add(sphere);
    }

    private void OnTriggerExit(Collider other)
    {
        var sphere = other.gameObject.GetComponent<Sphere>();
        if (sphere != null)
        {
            affectedSpheres.Remove(sphere);
        }
    }

    void Update()
    {
        foreach (var sphere in affectedSpheres)
        {
            if (sphere != null)
            {
                //Simple gravity attraction calculations
                Vector3 direction = transform.position - sphere.transform.position;
                // The direction is not normalized, so the pull grows linearly with distance;
                // ForceMode.Acceleration ignores the sphere's mass.
                sphere.rigid.AddForce(strengthOfAttraction * direction, ForceMode.Acceleration);
            }
        }
    }
}

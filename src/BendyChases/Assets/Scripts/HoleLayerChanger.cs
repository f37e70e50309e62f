/*
 * Moves any collider entering this trigger onto layer 15 and sets it to layer 10 on exit, whatever
 * layer it had before.
 */
using UnityEngine;

public class HoleLayerChanger : MonoBehaviour
{
    private int layerFrom = 10; // Player's first sphere
    private int layerTo = 15;  // Player's background

    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.layer = layerTo;
    }

    private void OnTriggerExit(Collider other)
    {
        other.gameObject.layer = layerFrom;
    }
}

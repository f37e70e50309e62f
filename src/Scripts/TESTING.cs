/*
 * Holds static debug switches plus inspector-filled platform colours and flags, and Awake points
 * Instance at whichever copy woke last.
 */
using System.Collections.Generic;
using UnityEngine;

public class TESTING : MonoBehaviour
{
    public static TESTING Instance;

    public static bool removeFever;
    public static bool removePlus;
    public static bool removeTrail;
    public static bool removeShadow;
    public static bool trackingPoint;
    public static bool cheat;

    public List<Color> platformColors;
    public bool[] randomColors;

    void Awake()
    {
        Instance = this;
    }
}

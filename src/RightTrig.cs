/*
 * Tracks whether this trigger overlaps a collider tagged Walls, setting the flag on enter and
 * clearing it on exit.
 */
using UnityEngine;

public class RightTrig : MonoBehaviour {
    public bool right;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") right = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") right = false;
    }
}

/*
 * Tracks whether this trigger overlaps a collider tagged Walls, setting the flag on enter and
 * clearing it on exit.
 */
using UnityEngine;

public class LeftTrig : MonoBehaviour {
    public bool left;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") left = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") left = false;
    }
}

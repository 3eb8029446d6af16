/*
 * Tracks whether this trigger overlaps a collider tagged Walls, counting the walls it enters and
 * leaves, so the flag clears only when it leaves the last one.
 */
using UnityEngine;

public class LeftTrig : MonoBehaviour {
    public bool left;
    int walls;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") left = ++walls > 0;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") left = --walls > 0;
    }
}

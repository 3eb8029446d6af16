/*
 * Tracks whether this trigger overlaps a collider tagged Walls, counting the walls it enters and
 * leaves, so the flag clears only when it leaves the last one.
 */
using UnityEngine;

public class RightTrig : MonoBehaviour {
    public bool right;
    int walls;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") right = ++walls > 0;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") right = --walls > 0;
    }
}

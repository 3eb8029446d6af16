/*
 * Tracks whether this trigger overlaps a collider tagged Walls, counting the walls it enters and
 * leaves, so the flag clears only when it leaves the last one.
 */
using UnityEngine;

public class UpTrig : MonoBehaviour {
    public bool IsTouchingWall;
    int walls;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") IsTouchingWall = ++walls > 0;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") IsTouchingWall = --walls > 0;
    }
}

/*
 * Tracks whether this trigger overlaps a collider tagged Walls, setting the flag on enter and
 * clearing it on exit.
 */
using UnityEngine;

public class UpTrig : MonoBehaviour {
    public bool IsTouchingWall;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") IsTouchingWall = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") IsTouchingWall = false;
    }
}

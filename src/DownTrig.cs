/*
 * Tracks whether this trigger overlaps a collider tagged Walls, setting the flag on enter and
 * clearing it on exit.
 */
using UnityEngine;

public class DownTrig : MonoBehaviour {
    public bool down;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Walls") down = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Walls") down = false;
    }
}

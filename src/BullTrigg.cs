using UnityEngine;

/// <summary>
/// Holds the flag that lets the shooter cameras fire; it is true at start.
/// </summary>
public class BullTrigg : MonoBehaviour {
    public static bool shottt = true;
}

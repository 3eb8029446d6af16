using UnityEngine;

/// <summary>
/// An empty component with no fields or behaviour; only its type is added.
/// </summary>
public class ListTest : MonoBehaviour {
}

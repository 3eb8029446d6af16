using UnityEngine;

/// <summary>
/// A shot at a box target: the part it hits is taken off when its root holds ListTest.
/// </summary>
public class BDES4BOX : BDes {
    protected override void Break(Transform part)
    {
        if (part.root.GetComponent<ListTest>())
        {
            Destroy(part.gameObject);
        }
    }
}

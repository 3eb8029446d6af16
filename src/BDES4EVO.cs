using UnityEngine;

/// <summary>
/// A shot at a EVO target: the part it hits is taken off when its root holds ListEVO.
/// </summary>
public class BDES4EVO : BDes {
    protected override void Break(Transform part)
    {
        if (part.root.GetComponent<ListEVO>())
        {
            Destroy(part.gameObject);
        }
    }
}

/*
 * While exactly three fingers touch, each child rigidbody's transform moves away from centr each
 * second by its offset from centr.
 */
using UnityEngine;

public class desTest1 : MonoBehaviour
{
    public Transform centr;
    public Rigidbody[] detal;

    // Use this for initialization
    void Start()
    {
        detal = GetComponentsInChildren<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 3)
        {
            foreach (Rigidbody r in detal)
            {
                Vector3 offset = r.transform.position - centr.position;
                float dist;

                // A part stops once it is 3 from centr.
                dist = offset.magnitude;
                if (dist < 3) r.transform.Translate(offset * Time.deltaTime, Space.World);
            }
        }
    }
}

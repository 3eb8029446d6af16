/*
 * The flight of a shot, enabled by the shooter camera on the bullet it makes. Each frame the bullet
 * moves along its forward at speed per second of scaled time; when that step's ray meets a collider,
 * Break is given what was hit and the bullet is destroyed.
 */
using UnityEngine;

public abstract class BDes : MonoBehaviour
{
    public float speed;

    void Update()
    {
        float step = speed * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, step))
        {
            Break(hit.transform);
            Destroy(gameObject);
        }
        else
        {
            transform.Translate(Vector3.forward * step);
        }
    }

    protected virtual void Break(Transform part)
    {
    }
}

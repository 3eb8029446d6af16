/*
 * A 3D menu button that can break apart and gather again. Each frame its status decides what it
 * does: form eases it home and lets it take taps, sbor gathers it home and turns it back to form,
 * deform leaves it broken where it is, razbros hides it, and randomR throws it otstup beyond its
 * home, away from the tap point tpoint. With its collider off a button can't take taps.
 */
using UnityEngine;

public class ButtonDes : MonoBehaviour
{
    public enum BStat {form, deform, sbor, razbros, randomR};
    public BStat status;
    public Vector3 tpoint;
    public float otstup;
    private Vector3 home;
    private float side;

    void Start()
    {
        home = transform.position;
    }

    /// <summary>
    /// Takes the home position again and picks the random sideways part of the next scatter.
    /// </summary>
    public void StartUse()
    {
        home = transform.position;
        side = Random.Range(-0.5f, 0.5f);
    }

    void Update()
    {
        switch (status)
        {
            case BStat.form:
                Show(true);
                transform.position = Vector3.Lerp(transform.position, home, 0.2f);
                break;
            case BStat.sbor:
                GetComponent<MeshRenderer>().enabled = true;
                transform.position = Vector3.Lerp(transform.position, home, 0.2f);
                if (Vector3.Distance(transform.position, home) < 0.01f)
                {
                    status = BStat.form;
                }
                break;
            case BStat.deform:
                GetComponent<Collider>().enabled = false;
                break;
            case BStat.razbros:
                Show(false);
                break;
            case BStat.randomR:
                GetComponent<Collider>().enabled = false;
                Vector3 away = (home - tpoint).normalized + Vector3.up * side;
                transform.position = Vector3.Lerp(transform.position, home + away * otstup, 0.2f);
                break;
        }
    }

    void Show(bool on)
    {
        GetComponent<Collider>().enabled = on;
        GetComponent<MeshRenderer>().enabled = on;
    }
}

/*
 * Copies the stick's world position onto this object every frame, leaving its rotation unchanged.
 */
using UnityEngine;

public class camTest : MonoBehaviour
{
    public Transform stick;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = stick.transform.position; 
    }
}

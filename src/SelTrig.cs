/*
 * The selection slot of the object row, a trigger on SelectObjPos. The row object that slides into
 * it becomes the picked one for every menu, with its place in the row counted from 1.
 */
using UnityEngine;

public class SelTrig : MonoBehaviour
{
    public Transform LineOfObj;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent == LineOfObj)
        {
            MenuCamUI.SelObj = other.gameObject;
            MenuCam.SelObj = other.gameObject;
            MenuCamUI.number = other.transform.GetSiblingIndex() + 1;
            MenuCam.number = MenuCamUI.number;
            MenuCamBackUp.number = MenuCamUI.number;
        }
    }
}

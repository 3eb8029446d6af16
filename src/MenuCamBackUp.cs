/*
 * Drives a touch-controlled menu camera. Each frame a single-finger tap raycasts against objects
 * named Start, Options, Exit, SelectStart or Back and stores the choice in the static value. A
 * switch on that value then eases the camera toward a fixed orientation for each menu, or quits.
 * In the start state, horizontal swipes slide LineOfObj between slots 8 units apart. SelObjp holds
 * the target slot, dvigl and dvigr animate the line toward it, and enable allows one step per
 * touch. Choosing SelectStart attaches the camera to CAM and hands control to other components.
 */
using UnityEngine;

public class MenuCamBackUp : MonoBehaviour {
    public float rotSpeed;
    public enum Menu 
    {
            main,
            options,
            start,
            selectStart,
            exit
    }
    /// <summary>
    /// Static, so the selected menu is shared by every instance and kept while this component is
    /// disabled.
    /// </summary>
    public static Menu value;
    Quaternion startG;
    Quaternion main;
    Quaternion options;
    Quaternion shotCamRot;
    public bool swipes;
    public GameObject CAM;
    public Vector3 MCamStartP;


    public bool enable = true;
    public Transform posCam;
    public Vector3 globPosCam;
    public Vector2 deltapost;
    public Transform SelectObjPos;
    public Transform LineOfObj;
    public Transform SelObj;
    public Vector3 SelObjp;
    public static int number;
    public int pnumber;
    public bool dvigl;
    public bool dvigr;
    public float maxLinepos;
    public float startLinepoz;
    public float dist;


    void Awake()
    {
        // Runs before Start, so the camera begins at MCamStartP before any rotation easing.
        transform.position = MCamStartP;
    }
    // Use this for initialization
    void Start()
    {
        // This is the z of the last slot. For example, 4 children with the line at z 0 give
        // (4-1)*8+0 = 24, so the slots are 0, 8, 16 and 24.
        maxLinepos = (LineOfObj.childCount - 1) * 8 + LineOfObj.position.z;
        startLinepoz =  LineOfObj.position.z;
        SelObjp = LineOfObj.position;
        // All menu orientations share a 14 degree pitch and differ only in yaw: 90 for start, 0
        // for main, -90 for options.
        startG = Quaternion.Euler(14, 90, 0);
        main = Quaternion.Euler(14, 0, 0);
        options = Quaternion.Euler(14, -90, 0);
        shotCamRot = Quaternion.Euler(13.946f, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {

        
        pnumber = number;
        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // Only hits within 100 units count. A hit on an object with none of the checked
                // names leaves value unchanged.
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.transform.gameObject.name == "Start")
                    {
                        value = Menu.start;
                    }
                    if (hit.transform.gameObject.name == "Options")
                    {
                        value = Menu.options;
                    }
                    if (hit.transform.gameObject.name == "Exit")
                    {
                        value = Menu.exit;
                    }
                    if (hit.transform.gameObject.name == "SelectStart")
                    {
                        value = Menu.selectStart;
                    }
                    if (hit.transform.gameObject.name == "Back")
                    {
                        value = Menu.main;
                    }
                }
            }
        }
        switch (value)
        {
            case Menu.start:
                swipes = true;
                MenuRot(startG);
                break;
            case Menu.main:
                if (swipes == true)
                    swipes = false;
                // Leaving the start menu puts the line back at its first slot and reloads the
                // target from SelectObjPos.
                if (LineOfObj.position.z != startLinepoz)
                {
                    LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, startLinepoz);
                    SelObjp = SelectObjPos.position;
                }
                MenuRot(main);
                break;
            case Menu.options:
                if (swipes == true)
                    swipes = false;
                MenuRot(options);
                break;
            case Menu.selectStart:
                if (swipes == true)
                    swipes = false;
                transform.SetParent(CAM.transform);
                transform.localPosition = new Vector3(-0.19f, 0.8f, -3);
                // With t = deltaTime*30, a 60 fps frame covers about half of the remaining angle,
                // so the rotation converges within a few frames.
                transform.localRotation = Quaternion.Slerp(transform.rotation, shotCamRot, Time.deltaTime * 30);
                // Unity's quaternion equality tolerates a tiny angle difference, so the eased
                // rotation can eventually pass this check and trigger the handover.
                if (transform.localRotation == shotCamRot)
                {
                    CAM.GetComponent<camTest>().enabled = true;
                    CAM.GetComponent<TouchCam>().enabled = true;
                    gameObject.GetComponent<TCamForDes>().enabled = true;
                    gameObject.GetComponent<MenuCamBackUp>().enabled = false;
                }
                break;
            case Menu.exit:
                Application.Quit();
                break;
        }

        if (swipes == true)
        {
            if (Input.touchCount == 1)
            {
                var touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    deltapost = Input.GetTouch(0).deltaPosition;
                    // A fast left swipe, with x delta below -10, advances the target one slot at
                    // once and leaves the animation to dvigl.
                    if (enable == true)
                        if (SelObjp.z < maxLinepos)
                            if (number < 5)
                            if (Input.GetTouch(0).deltaPosition.x < -10)
                            {
                                
                                SelObjp = new Vector3(SelObjp.x, SelObjp.y, SelObjp.z + 8);
                                dvigl = true;
                                enable = false;
                            }
                    // A slow left drag moves the line with the finger. Once it is within 5.34 of
                    // the next slot, it snaps the target there. With 8-unit spacing and matching x
                    // and y, that happens after about 2.66 units of drag.
                    if (enable == true)
                        if (SelObjp.z < maxLinepos)
                            if (number < 5)
                            if (Input.GetTouch(0).deltaPosition.x < 0)
                            {
                                Vector3 nextSlot = new Vector3(SelObjp.x, SelObjp.y, SelObjp.z + 8);
                                dist = Vector3.Distance(LineOfObj.position, nextSlot);
                                LineOfObj.Translate(Vector3.forward * Time.deltaTime * -Input.GetTouch(0).deltaPosition.x * 1);
                                if (dist < 5.34f)
                                {
                                    SelObjp = nextSlot;
                                    dvigl = true;
                                    enable = false;
                                }
                            }

                    // This branch mirrors the left swipe. It moves the target one slot back toward
                    // startLinepoz, gated by number > 1 instead of number < 5.
                    if (enable == true)
                        if (SelObjp.z > startLinepoz)
                            if (number >1)
                            if (Input.GetTouch(0).deltaPosition.x > 10)
                            {
                                
                                SelObjp = new Vector3(SelObjp.x, SelObjp.y, SelObjp.z - 8);
                                dvigr = true;
                                enable = false;
                            }
                    if (enable == true)
                        if (SelObjp.z > startLinepoz)
                            if (number > 1)
                            if (Input.GetTouch(0).deltaPosition.x > 0)
                            {
                                Vector3 nextSlot = new Vector3(SelObjp.x, SelObjp.y, SelObjp.z - 8);
                                dist = Vector3.Distance(LineOfObj.position, nextSlot);
                                LineOfObj.Translate(Vector3.back * Time.deltaTime * Input.GetTouch(0).deltaPosition.x * 1);
                                if (dist < 5.34f)
                                {
                                    SelObjp = nextSlot;
                                    dvigr = true;
                                    enable = false;
                                }
                            }
                    
                    
                    
                }
            }
            // On release, dist above 5.34 means the last drag did not reach a new slot. The line
            // is then animated back toward the current SelObjp from whichever side it sits on.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if(dist> 5.34f)
                if(LineOfObj.position.z<SelObjp.z)
                {
                    dvigl = true;
                    enable = false;
                }
                else
                    if (LineOfObj.position.z > SelObjp.z)
                    {
                    dvigr = true;
                    enable = false;
                    }
            }
            
            // dvigl moves the line along its local forward axis at 20 units per second until its
            // world z reaches SelObjp.z. dvigr does the same backward.
            if (dvigl == true)
            {
                if (LineOfObj.position.z < SelObjp.z)
                {
                    LineOfObj.Translate(Vector3.forward * Time.deltaTime * 20);
                }
                else
                {
                    dvigl = false;
                }
            }
            if (dvigr == true)
            {
                if (LineOfObj.position.z > SelObjp.z)
                {
                    LineOfObj.Translate(Vector3.back * Time.deltaTime * 20);
                }
                else
                {
                    dvigr = false;
                }
            }
            // Clearing enable only when the touch ends limits each touch to one slot step.
            if (enable == false)
            {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    enable = true;
                }
            }
           
        }
    }

    void MenuRot(Quaternion target)
    {
        // Using deltaTime*rotSpeed as the Slerp fraction gives an ease-out. For example, rotSpeed
        // 5 at 60 fps closes about 8% of the remaining angle each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * rotSpeed);
    }
    void SwipeObj(Vector3 direction)
    {
        // This moves LineOfObj along the given direction in its local space at 10 units per
        // second.
        LineOfObj.Translate(direction * Time.deltaTime * 10);
    }
}

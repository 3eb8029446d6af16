/*
 * Rotates this object by single-finger drags, accumulating pitch and yaw and writing them as
 * absolute Euler angles. Each direction is blocked by a flag on a trigger object that Start finds
 * by name: DownTrig.down, UpTrig.IsTouchingWall, LeftTrig.left and RightTrig.right. Unlike a fixed
 * step per frame, the turn here scales with how far the finger moved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[AddComponentMenu("Control Script/TUTOR Camera")]
public class TCamTrigger : MonoBehaviour
{

   

    public float povorot;
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensX = 0.5f;
    public float sensY = 0.5f;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;
    public float rotationX = 0F;
    public float rotationY = 0F;
    public float moveSensitivity = 1.0f;
    public RaycastHit hit0;
    public float xt;
    public float yt;
    public float dist;

    public GameObject left;
    public GameObject right;
    public GameObject down;
    public GameObject up;

    void Start()
    {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
        // GameObject.Find returns null when no active object has the name, and Update would then
        // throw on GetComponent.
        left = GameObject.Find("left");
        right = GameObject.Find("right");
        down = GameObject.Find("down");
        up = GameObject.Find("up");

    }
    /// <summary>
    /// Wraps the angle by 360 at most once, then clamps it to min..max.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    // Update is called once per frame
    void Update()
    {
       


        if (Input.touchCount == 1)
        {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Touch touch = Input.GetTouch(0);
                xt = touch.deltaPosition.x;   //угол поворота по камере (лево право)
                yt = touch.deltaPosition.y;   //угол поворота по камере(верх и вниз)

                // Pitch grows with drag length and is clamped to minimumY..maximumY; a 20-pixel
                // drag with sensY 0.5 and a 0.016 s frame adds 0.16 degrees.
                if (down.GetComponent<DownTrig>().down == false && yt > 0)
                {
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensY * Time.deltaTime;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY); 

                }

                if (up.GetComponent<UpTrig>().IsTouchingWall == false && yt < 0 )
                {
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensY * Time.deltaTime;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                }


                // Yaw is accumulated the same way but is not clamped.
                if (left.GetComponent<LeftTrig>().left == false && xt > 0)
                {
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensX * Time.deltaTime;//угол поворота по камере (лево право) гориз.
                }

                if (right.GetComponent<RightTrig>().right == false && xt < 0)
                {
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensX * Time.deltaTime;//угол поворота по камере (лево право) гориз.
                }
                // Pitch is negated because a negative x Euler angle tilts a Unity transform
                // upward, so an upward drag looks up.
                transform.eulerAngles = new Vector3(-rotationY, rotationX, 0);



            }

        }
    }

}

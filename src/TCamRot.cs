/*
 * Rotates this object by single-finger drags, but blocks each direction while a ray of length
 * dist, cast from the main camera along this object's matching local axis, hits something. The
 * four rays are cast every frame before input is read. Only the sign of the drag matters: each
 * allowed direction turns by sens times deltaTime degrees per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[AddComponentMenu("Control Script/TUTOR Camera")]
public class TCamRot : MonoBehaviour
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
    public Quaternion rotatorNagib;
    public RaycastHit hit0;

    
    private RaycastHit hitDown;

    private RaycastHit hitLeft;
    private RaycastHit hitRight;

    private RaycastHit hitUp;
    public float xt;
    public float yt;
    public float dist;

    public float inputX;
    public float inputY;

    void Start()
    {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
      

    }
    /// <summary>
    /// Wraps the angle by 360 at most once, then clamps it; -400 becomes -40, which lies inside
    /// -60..60 and is returned unchanged.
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
       
        // The rays start at the main camera but follow this object's axes; on a miss the hit is
        // left with no transform, which the checks below treat as free space.
        Physics.Raycast(Camera.main.transform.position, transform.TransformDirection(Vector3.down), out hitDown, dist);
        Physics.Raycast(Camera.main.transform.position, transform.TransformDirection(Vector3.left), out hitLeft, dist);
        Physics.Raycast(Camera.main.transform.position, transform.TransformDirection(Vector3.right), out hitRight, dist);
        Physics.Raycast(Camera.main.transform.position, transform.TransformDirection(Vector3.up), out hitUp, dist);





        if (Input.touchCount == 1)
        {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                xt = Input.GetTouch(0).deltaPosition.x;   //угол поворота по камере (лево право)
                yt = Input.GetTouch(0).deltaPosition.y;   //угол поворота по камере(верх и вниз)

                // Dragging up turns about the local left axis unless the down ray is blocked; with
                // sensY 0.5 at 60 frames per second that is about 0.008 degrees per frame.
                if (hitDown.transform == null && yt > 0)
                {
                    transform.Rotate(Vector3.left * Time.deltaTime * sensY);
                    
                }

                if (hitUp.transform == null && yt < 0)
                {
                    transform.Rotate(Vector3.right  * Time.deltaTime * sensY);                  
                    
                }

                // Horizontal turns use the same rule, with the left and right rays gating positive
                // and negative x drags.
                if (hitLeft.transform == null && xt > 0)
                {
                    transform.Rotate(Vector3.up * Time.deltaTime * sensX);

                }


                if (hitRight.transform == null && xt < 0)
                {
                    transform.Rotate(Vector3.down * Time.deltaTime * sensX);

                }



            }

        }
    }

        /// <summary>
        /// Only three of the four check rays are drawn; the up ray used for hitUp has no gizmo.
        /// </summary>
        void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawRay(Camera.main.transform.position, transform.TransformDirection(Vector3.down) * dist);
            Gizmos.DrawRay(Camera.main.transform.position, transform.TransformDirection(Vector3.left) * dist);
            Gizmos.DrawRay(Camera.main.transform.position, transform.TransformDirection(Vector3.right) * dist);

    }
    
}

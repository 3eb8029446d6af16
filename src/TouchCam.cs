/*
 * Turns this object from touch input: one moving finger adds yaw and pitch, and a two-finger pinch
 * moves Cams along its local z between -10 and -2.5. The zoom distance sets the upward pitch
 * limit, and the pitch chooses one of three heights that camPivot eases toward every frame.
 * camPivot must be assigned before OnEnable, because the height targets are captured there once.
 */
using UnityEngine;

public class TouchCam : MonoBehaviour
{
    public Transform Cams;
    public float sensX = 0.5f;
    public float rotationX;
    public float sensY = 0.5f;
    public float rotationY;
    public float sensZ = 0.5f;

    public float TouchDeltaX;
    public float TouchDeltaY;
    public float ZoomDistance;
    public float dist;
    public float prevTouchDeltaMag;
    public float touchDeltaMag;
    public float deltsMagnDiff;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;
    public Transform tulo;
    public Transform camPivot; //центр камеры
    public float camStPosY;
    private Vector3 camStPos;
    private Vector3 camLowPos;
    private Vector3 camHiPos;

    public enum Poses { Stationary, Low, High }
    Poses posCamP;

    public float metr;
    public float TimeScaleFactor;

    void OnEnable()
    {
        // The targets keep the pivot's x and z from enable time, so moving the pivot later does
        // not update them; Low sits 0.6 above camStPosY and High 0.6 below.
        camStPos = new Vector3(camPivot.localPosition.x, camStPosY, camPivot.localPosition.z);
        camLowPos = new Vector3(camPivot.localPosition.x, camStPosY + 0.6f, camPivot.localPosition.z);
        camHiPos = new Vector3(camPivot.localPosition.x, camStPosY - 0.6f, camPivot.localPosition.z);
    }

    // Use this for initialization
    void Start()
    {
        transform.rotation = Quaternion.Euler(transform.rotation.x, 270f, transform.rotation.z);
        TimeScaleFactor = 1f;
    }

    /// <summary>
    /// Wraps only once and then clamps: -370 becomes -10, and 400 becomes 40, with both inside
    /// -60..60.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    void Update()
    {
        // The upward limit shrinks as the camera backs off: ZoomDistance -2.5 gives 40 degrees, -5
        // gives 20 and -10 gives 10, and the next line enforces it even with no touch.
        maximumY = Mathf.Abs(-10f) / Mathf.Abs(ZoomDistance) * 10f;
        if (rotationY > maximumY) rotationY = maximumY;

        // Time.deltaTime is scaled, so multiplying by 1/timeScale keeps turning and zoom at the
        // same real-time speed; timeScale 0.5 gives a factor of 2. At timeScale 0 nothing moves.
        if (Time.timeScale != 1 && Time.timeScale != 0) TimeScaleFactor = 1f / Time.timeScale; else TimeScaleFactor = 1f;
        // Tilt only switches to High or Low at ZoomDistance -3.1 or closer, where for example
        // rotationY 32 gives High. Farther out, the last pose is kept until pitch returns within
        // ±30.
        if (ZoomDistance >= -3.1f) { if (rotationY > 30) posCamP = Poses.High; if (rotationY < -30) posCamP = Poses.Low; }
        if ((rotationY <= 30) && (rotationY >= -30)) posCamP = Poses.Stationary;
        if (Input.touchCount == 1)
        {
            // GET TOUCH 0
            Touch touch0 = Input.GetTouch(0);

            // APPLY ROTATION
            if (touch0.phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                TouchDeltaX = touchDeltaPosition.x;
                TouchDeltaY = touchDeltaPosition.y;
                // Both sign branches apply the same formula, so a zero delta adds nothing. Pitch
                // is clamped, while yaw accumulates without bounds.
                if (TouchDeltaY > 0)
                {
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensY * SVAL.sens * Time.deltaTime * TimeScaleFactor;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                }
                if (TouchDeltaY < 0)
                {
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensY * SVAL.sens * Time.deltaTime * TimeScaleFactor;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                }
                if (TouchDeltaX > 0)
                {
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensX * SVAL.sens * Time.deltaTime * TimeScaleFactor;
                }
                if (TouchDeltaX < 0)
                {
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensX * SVAL.sens * Time.deltaTime * TimeScaleFactor;
                }
                transform.eulerAngles = new Vector3(-rotationY, rotationX, 0f);
            }
        }

        // APPLY ZOOM
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            Vector2 touch0PrevPos = touch0.position - touch0.deltaPosition;
            Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;

            prevTouchDeltaMag = (touch0PrevPos - touch1PrevPos).magnitude;
            touchDeltaMag = (touch0.position - touch1.position).magnitude;

            // This is positive when the fingers close: a previous spacing of 200 and a current one
            // of 180 give 20, which makes ZoomDistance more negative and moves Cams back.
            deltsMagnDiff = prevTouchDeltaMag - touchDeltaMag;

            if (deltsMagnDiff >= 0)
            {
                ZoomDistance -= deltsMagnDiff * sensZ * SVAL.sens * TimeScaleFactor * Time.deltaTime;
                ZoomDistance = Mathf.Clamp(ZoomDistance, -10, -2.5f);
                Cams.localPosition = new Vector3(0, 0.8f, ZoomDistance);
                // Only the closing branch reapplies pitch, so a limit lowered by zooming out shows
                // on the view during the pinch itself. A difference of exactly 0 runs both
                // branches with no change.
                transform.eulerAngles = new Vector3(-rotationY, transform.rotation.eulerAngles.y, 0);
            }
            if (deltsMagnDiff <= 0)
            {
                ZoomDistance -= deltsMagnDiff * sensZ * SVAL.sens * TimeScaleFactor * Time.deltaTime;
                ZoomDistance = Mathf.Clamp(ZoomDistance, -10, -2.5f);
                Cams.localPosition = new Vector3(0, 0.8f, ZoomDistance);
            }
        }

        //плавное изменение позиции камеры до выбранной
        switch (posCamP)
        {
            case Poses.Stationary:
                // Each frame covers 5% of the remaining gap, so a 0.6 gap becomes 0.57 and then
                // 0.5415. Vector3 inequality is approximate, so the easing stops once the pivot is
                // within a tiny tolerance.
                if (camPivot.localPosition != camStPos)
                {
                    camPivot.localPosition = Vector3.Lerp(camPivot.localPosition, camStPos, 0.05f);
                }
                break;
            case Poses.High:
                if (camPivot.localPosition != camHiPos)
                {
                    camPivot.localPosition = Vector3.Lerp(camPivot.localPosition, camHiPos, 0.05f);
                }
                break;
            case Poses.Low:
                if (camPivot.localPosition != camLowPos)
                {
                    camPivot.localPosition = Vector3.Lerp(camPivot.localPosition, camLowPos, 0.05f);
                }
                break;
        }
    }

    /// <summary>
    /// Cams is not moved here; it keeps its position until the next pinch writes the reset
    /// ZoomDistance of -5 to it.
    /// </summary>
    public void Ready()
    {
        transform.rotation = Quaternion.Euler(transform.rotation.x, 270f, transform.rotation.z);
        rotationX = 270;
        rotationY = 0;
        TouchDeltaX = 0;
        TouchDeltaY = 0;
        ZoomDistance = -5;
    }
}

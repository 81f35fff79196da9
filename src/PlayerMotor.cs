/*
 * Holds the player's input and look state in static fields shared by every caller, plus static
 * helpers for moving, clamping angles, rotating the view and testing for ground. UpdateKeys and
 * UpdateAxis sample Input, so they must run before the flags or axes are read. RotateTransform
 * keeps yaw and pitch across calls in private statics and scales mouse input by mouseSen.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour {

    public static bool isMoving;
    public static float horizontal;
    public static float vertical;
    public static float lookVertical;
    public static float lookHorizontal;
    public static bool actionKey;
    public static bool flashlightKey;
    public static bool jumpKey;
    public static bool runKey;
    public static bool crouchKey;
    public static bool lookRightKey;
    public static bool lookLeftKey;

    static float rotationX = 0f;
    static float rotationY = 0f;
    static float mouseSen = 2f;


 

    public static void SetMouseSensitivity(float newSen)
    {
         mouseSen = newSen;
    }

 
    public static void UpdateKeys()
    {
        // GetKeyDown and GetButtonDown are true only in the frame the key goes down, while GetKey
        // stays true as long as it is held.
        jumpKey = Input.GetKeyDown(KeyCode.Space);
        actionKey = Input.GetButtonDown("Fire1");
        flashlightKey = Input.GetKeyDown(KeyCode.F);
        runKey = Input.GetKey(KeyCode.LeftShift);
        crouchKey = Input.GetKey(KeyCode.LeftControl);
        lookRightKey = Input.GetKey(KeyCode.E);
        lookLeftKey = Input.GetKey(KeyCode.Q);
    }

    public static void UpdateAxis()
    {
        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
        lookHorizontal = Input.GetAxis("Mouse X");
        lookVertical = Input.GetAxis("Mouse Y");
        // Raw axes from keys are -1, 0 or 1, so any press counts as moving.
        if (horizontal != 0 || vertical != 0)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
    }

    public static void MovePlayer(Transform t, float speed, Vector3 moveInput)
    {
        t.position += t.forward * speed * moveInput.z * Time.deltaTime;
        t.position += t.right * speed * moveInput.x * Time.deltaTime;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by at most one turn before clamping: 370 becomes 10, while -725 only reaches -365
        // and is then clamped to min.
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public static void RotateTransform(Transform t, Transform t2)
    {
        // Yaw is applied to t and pitch to t2. Pitch is clamped to -60..40 and negated, because a
        // positive angle about the right axis tilts the view down.
        rotationY += lookHorizontal * mouseSen;
        rotationY = ClampAngle(rotationY, -360, 360);
        Quaternion yQuat = Quaternion.AngleAxis(rotationY, Vector3.up);
        t.localRotation = yQuat;

        rotationX += lookVertical * mouseSen;
        rotationX = ClampAngle(rotationX, -60, 40);
        Quaternion xQuat = Quaternion.AngleAxis(-rotationX, Vector3.right);
        t2.localRotation = xQuat;
    }

    public static bool GroundCheck(Transform t)
    {
        bool _grounded = false;
        int ignoreLayer = 512;
        ignoreLayer = ~ignoreLayer;
        float raycastLength = 0.9f;
        Color rayColor = Color.red;

        RaycastHit hit;
        // A 0.3-radius sphere cast from 1 unit above the feet travels 0.9 down, skipping layer 9,
        // and any hit counts as grounded. The debug ray draws only in the Scene view: green on a
        // hit, red otherwise.
        if (Physics.SphereCast (t.position + Vector3.up, 0.3f, Vector3.down, out hit, raycastLength, ignoreLayer))
        {
            _grounded = true;
            rayColor = Color.green; 
        }
        Debug.DrawRay(t.position + (Vector3.up * 0.1f), Vector3.down * raycastLength, rayColor);
        return _grounded;
    }
}

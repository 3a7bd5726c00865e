/*
 * Turns mouse axis input into a yaw and/or pitch rotation applied relative to the object's
 * starting local rotation, with angles kept between configurable limits. Update accumulates the
 * angles each frame, but it only writes them to the transform while mouseLocked is set.
 * Sensitivity comes from the static multipliers in ControlsManager, which are re-read when that
 * class raises its sensitivity events and when aiming starts or stops. FixedUpdate decides whether
 * turning is allowed, and on the editor server that means only while Fire2 is held.
 */
using UnityEngine;


[AddComponentMenu("Camera-Control/Mouse Look")]

public class MouseLook : MonoBehaviour {

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    /// <summary>
    /// Picks which branch of Update runs: yaw and pitch together, yaw only, or pitch only.
    /// </summary>
    public RotationAxes axes = RotationAxes.MouseXAndY;
    
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float sensitivityScopedX = 15f;
    public float sensitivityScopedY = 15f;

    public Vector2 aimSpeed = new Vector2(70f, 70f);
    public Vector2 maxSpeed = new Vector2(100f, 100f);

    public float minimumX = -360F;
    public float maximumX = 360F;
    
    public float minimumY = -80F;
    public float maximumY = 90F;
    /// <summary>
    /// Only the pitch-only branch uses this, and Update zeroes it at the end of every frame it
    /// runs. A value set beforehand therefore shifts pitch for one frame, and the next frame's
    /// clamp pulls rotationY back inside its limits.
    /// </summary>
    public float offsetY;
    
    public bool allowTurning = true;
    public bool freeze;
    
    private float rotationX;
    private float rotationY;
    /// <summary>
    /// Captured in Start; every rotation is composed onto it, so the yaw and pitch angles are
    /// offsets from the starting pose.
    /// </summary>
    private Quaternion originalRotation;

    public bool mouseLocked;
    GameManager.ControllerTypes playerControllerType;

    void Start()
    {
        playerControllerType = GameManager.ControllerTypes.TouchOrUnityRemote;
        // The component switches itself off on start and stays idle until something enables it
        // again.
        this.enabled = false;

        // playerControllerType was just set to TouchOrUnityRemote, so this branch cannot run here
        // and mouseLocked keeps its inspector value.
        if (playerControllerType == GameManager.ControllerTypes.KeyboardMouse)
        {
            mouseLocked = true;
        }

        if (GetComponent<Rigidbody>())
        {
            // Stops physics from rotating the body while this script drives its rotation.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        originalRotation = transform.localRotation;

        cachedTransform = this.transform;
    }

    void OnEnable()
    {
        ControlsManager.UpdateLookSensitivityMultiplierEvent += UpdateSensitivity;
        ControlsManager.UpdateZoomSensitivityMultiplierEvent += UpdateSensitivity;
        // Applies the current look multiplier right away instead of waiting for the next event.
        UpdateSensitivity(0);
    }

    void OnDisable()
    {
        // The events are static, so unsubscribing keeps a disabled or destroyed component from
        // being called.
        ControlsManager.UpdateLookSensitivityMultiplierEvent -= UpdateSensitivity;
        ControlsManager.UpdateZoomSensitivityMultiplierEvent -= UpdateSensitivity;
    }

    /// <summary>
    /// The argument is ignored, and both subscribed events, the zoom one included, reset
    /// sensitivity to the look multiplier.
    /// </summary>
    public void UpdateSensitivity(float passedMultiplier)
    {
        sensitivityX = ControlsManager.lookSensitivityMultiplier;
        sensitivityY = ControlsManager.lookSensitivityMultiplier;
    }

    void Freeze()
    {
        freeze = true;
    }

    void UnFreeze()
    {
        freeze = false;
    }

    void FixedUpdate()
    {
        // Outside the editor server turning is always allowed; inside it, turning needs the Fire2
        // button held.
        if (GameManager.isEditorServer)
        {
            if (Input.GetButton("Fire2"))
            {
                allowTurning = true;
            }
            else
            {
                allowTurning = false;
            }
        }
        else
        {
            allowTurning = true;
        }
    }

    Quaternion xQuaternion;
    Quaternion yQuaternion;

    Transform cachedTransform;

    void Update()
    {
        if (freeze || !allowTurning)
        {
            // An early return also skips resetting offsetY, so a pending offset waits until
            // turning resumes.
            return;
        }

        if (axes == RotationAxes.MouseXAndY)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            if (ControlsManager.invertLook)
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY * -1f;
            }
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            }
            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            rotationY = ClampAngle(rotationY, minimumY, maximumY);

            xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            // Rotating about Vector3.left makes positive mouse Y tilt the view upward. When
            // invertLook is on, the input is negated before it is added.
            yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

            if (mouseLocked)
            {
                // Yaw is multiplied before pitch, so the pitch turns about the already-yawed
                // sideways axis and the result has no roll.
                cachedTransform.localRotation = originalRotation * xQuaternion * yQuaternion;
            }
        }
        else if (axes == RotationAxes.MouseX)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationX = ClampAngle(rotationX, minimumX, maximumX);

            xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);

            if (mouseLocked)
            {
                cachedTransform.localRotation = originalRotation * xQuaternion;
            }
        }
        else
        {
            if (ControlsManager.invertLook)
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY * -1f;
            }
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            }
            rotationY = ClampAngle(rotationY, minimumY, maximumY) + offsetY;
            
            yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

            if (mouseLocked)
            {
                cachedTransform.localRotation = originalRotation * yQuaternion;
            }
        }

        offsetY = 0f;
    }

    /// <summary>
    /// Wraps the angle by at most one turn and then clamps it. For example, 370 with limits ±360
    /// becomes 10, and -100 with limits -80..90 becomes -80. An angle of 800 only wraps once to 440
    /// and is then clamped to the maximum.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }
        if (angle > 360F)
        {
            angle -= 360F;
        }
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// While aiming, both axes use the zoom multiplier; stopAiming restores the look multiplier.
    /// </summary>
    void aiming()
    {
        sensitivityX = ControlsManager.zoomSensitivityMultiplier;
        sensitivityY = ControlsManager.zoomSensitivityMultiplier;
    }

    void stopAiming()
    {
        sensitivityX = ControlsManager.lookSensitivityMultiplier;
        sensitivityY = ControlsManager.lookSensitivityMultiplier;
    }
}

/*
 * Moves the builder camera rig. Touch drags pan it, and button handlers zoom by changing the
 * child's height, turn the parent's yaw in 45-degree steps and tilt the camera's pitch in
 * 15-degree steps. Each change calls BuilderManager.UpdateAllActiveGizmoPositions so the gizmos
 * are re-placed after the view changes. Yaw changes also turn the gizmo and clone-button holders
 * to match.
 */
using System;
using UnityEngine;

public class BuilderCameraActions : MonoBehaviour
{

    public static BuilderCameraActions instance;

    public Transform builderCamera;
    public Transform builderCameraRoot;
    public Transform builderCameraParent;
    public Transform builderCameraChild;
    public Transform builderEditorGizmos;
    public Transform builderCloneButtons;
    public int tempInt;

    [NonSerialized]
    public bool uiCameraIsDragging;
    private Vector2 touchDeltaPosition;
    private float screenScrollSpeed = 0.1f;
    private float mouseScrollSpeed = 4f;
    private Vector3 tempVector3;
    private Quaternion tempQuaternion;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Pans with the first touch only. Speed scales with camera height: at height 50 each pixel of
    /// drag moves 0.5 units. Translate works in the parent's local space, so panning follows the
    /// current yaw, and the drag deltas are negated.
    /// </summary>
    void Update()
    {
           
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) 
            {
                if (uiCameraIsDragging == false)
                {              
                    screenScrollSpeed = builderCameraChild.transform.position.y * 0.01f;
                    touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    builderCameraParent.transform.Translate(-touchDeltaPosition.x * screenScrollSpeed, builderCameraRoot.transform.position.y, -touchDeltaPosition.y * screenScrollSpeed);
                    BuilderManager.instance.UpdateAllActiveGizmoPositions();
                }
            }
        }
    }

    /// <summary>
    /// Above height 7 each step lowers the camera by 5; otherwise it snaps to 2. From 12: 7, then
    /// 2, since 7 is not above 7.
    /// </summary>
    public void ZoomIn()
    {
        if (builderCameraChild.position.y > 7f)
        {
            tempVector3 = builderCameraChild.position;
            tempVector3.y -= 5f;
            builderCameraChild.position = tempVector3;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
        else
        {
            tempVector3 = builderCameraChild.position;
            tempVector3.y = 2f;
            builderCameraChild.position = tempVector3;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
    }

    /// <summary>
    /// Raises the camera by 10 while it is below 200, so the top can land just under 210, for
    /// example 195 then 205.
    /// </summary>
    public void ZoomOut()
    {
        if (builderCameraChild.position.y < 200f)
        {
            tempVector3 = builderCameraChild.position;
            tempVector3.y += 10f;
            builderCameraChild.position = tempVector3;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
    }

    public void RotateLeft()
    {
        tempQuaternion = builderCameraParent.rotation;
        tempVector3 = tempQuaternion.eulerAngles;
        // The stepped yaw is passed through MathUtilsExtended.RoundToIncrement with 45, keeping
        // the view on 45-degree increments.
        tempVector3.y = MathUtilsExtended.RoundToIncrement(tempVector3.y - 45f, 45f);
        tempQuaternion.eulerAngles = tempVector3;
        builderCameraParent.rotation = tempQuaternion;
        BuilderManager.instance.UpdateAllActiveGizmoPositions();
        UpdateGizmoRotations();
    }

    public void RotateRight()
    {
        tempQuaternion = builderCameraParent.rotation;
        tempVector3 = tempQuaternion.eulerAngles;
        tempVector3.y = MathUtilsExtended.RoundToIncrement(tempVector3.y + 45f, 45f);
        tempQuaternion.eulerAngles = tempVector3;
        builderCameraParent.rotation = tempQuaternion;
        BuilderManager.instance.UpdateAllActiveGizmoPositions();
        UpdateGizmoRotations();
    }

    /// <summary>
    /// Copies the camera yaw into the Z angle of the gizmo and clone-button holders and sets their
    /// other angles to zero.
    /// </summary>
    public void UpdateGizmoRotations()
    {
        tempVector3 = new Vector3(0f, 0f, 0f);
        tempVector3.z = builderCameraParent.eulerAngles.y;
        tempQuaternion.eulerAngles = tempVector3;
        builderEditorGizmos.rotation = tempQuaternion;
        builderCloneButtons.rotation = tempQuaternion;
    }

    /// <summary>
    /// Tilts up in 15-degree steps and snaps to 0 at 15 or below: 45, 30, 15, then 0.
    /// </summary>
    public void RotateUp()
    {
        if (builderCamera.rotation.eulerAngles.x > 15f)
        {
            tempQuaternion = builderCamera.rotation;
            tempVector3 = tempQuaternion.eulerAngles;
            tempVector3.x -= 15f;
            tempQuaternion.eulerAngles = tempVector3;
            builderCamera.rotation = tempQuaternion;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
        else
        {
            tempQuaternion = builderCamera.rotation;
            tempVector3 = tempQuaternion.eulerAngles;
            tempVector3.x = 0f;
            tempQuaternion.eulerAngles = tempVector3;
            builderCamera.rotation = tempQuaternion;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
    }

    /// <summary>
    /// Tilts down in 15-degree steps until the pitch reaches 75 or more, then snaps to 90, looking
    /// straight down: 45, 60, 75, 90.
    /// </summary>
    public void RotateDown()
    {
        if (builderCamera.rotation.eulerAngles.x < 75f)
        {
            tempQuaternion = builderCamera.rotation;
            tempVector3 = tempQuaternion.eulerAngles;
            tempVector3.x += 15f;
            tempQuaternion.eulerAngles = tempVector3;
            builderCamera.rotation = tempQuaternion;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
        else
        {
            tempQuaternion = builderCamera.rotation;
            tempVector3 = tempQuaternion.eulerAngles;
            tempVector3.x = 90f;
            tempQuaternion.eulerAngles = tempVector3;
            builderCamera.rotation = tempQuaternion;
            BuilderManager.instance.UpdateAllActiveGizmoPositions();
        }
    }
}

/*
 * Keeps one of several player rigs active (inactive, soldier, helicopter, editor camera) and
 * publishes the active player and camera through static fields, which TriggerNear reads for its
 * distance check. SetVehicleType disables the rigs, enables the chosen one and raises
 * UpdateCameraSelectedEvent. Start and each level load pick the starting type depending on whether
 * this is an editor server. The clear-flag and background helpers push one setting to the
 * inactive, soldier and helicopter cameras together.
 */
using UnityEngine;
using DG.Tweening;

public class VehicleManager : MonoBehaviour {
    public enum VehicleTypes
    {
        None,
        Soldier,
		Helicopter,
        EditorCamera,
        EditorBlank
    }

    // --------- VEHICLES ----------

    public static VehicleTypes currentVehicleType = VehicleTypes.None;
    /// <summary>
    /// Passed to SelectWeaponAtSpawn when switching to Soldier; the helicopter always spawns with
    /// weapon 0.
    /// </summary>
    public int currentWeapon = 0;

    public static GameObject currentFPSPlayer;
    public static GameObject currentFPSCamera;    
    public static VehicleManager thisInstance;
    
    public GameObject inActiveFPSPlayer;
    public GameObject inActiveFPSTransform;
    public GameObject inActiveFPSCamera;

    public GameObject soldierFPSControls;
    public GameObject soldierFPSPlayer;
    public GameObject soldierFPSTransform;
    public GameObject soldierFPSCamera;

    public GameObject helicopterFPSControls;
    public GameObject helicopterFPSPlayer;
    public GameObject helicopterFPSTransform;
    public GameObject helicopterFPSCamera;

    public GameObject editorCameraFPSControls;
    public GameObject editorCameraFPSPlayer;
    public GameObject editorCameraFPSTransform;
    public GameObject editorCameraFPSCamera;
    

	/// <summary>
	/// The current player and camera point at the inactive rig before any type is chosen, so
	/// readers such as TriggerNear find a value from the first frame.
	/// </summary>
	void Start () {
        thisInstance = this;
        currentFPSPlayer = inActiveFPSPlayer;
        currentFPSCamera = inActiveFPSCamera;

        inActiveFPSPlayer.SetActive(true);

        // On an editor server, cameras and audio listeners go off, and EditorBlank has no case in
        // SetVehicleType, so every rig ends up disabled.
        if (GameManager.isEditorServer)
        {
            EnableAllCameras(false);
            SetVehicleType(VehicleTypes.EditorBlank);
        }

        // Making sure invisible layer camera culling distances are set
        float[] distances = new float[32];
        // Layers 25 and 26 get cull distances of 15 and 40, and every other entry stays 0, which
        // Unity treats as the camera's far clip plane.
        distances[25] = 15;
        distances[26] = 40;
        inActiveFPSCamera.GetComponent<Camera>().layerCullDistances = distances;
        soldierFPSCamera.GetComponent<Camera>().layerCullDistances = distances;
        helicopterFPSCamera.GetComponent<Camera>().layerCullDistances = distances;
	}

    /// <summary>
    /// SetVehicleType ignores a repeat of the current type, so the editor server passes through
    /// None first to force the rigs to reset and the event to fire again.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (GameManager.isEditorServer)
        {
            EnableAllCameras(false);
            SetVehicleType(VehicleTypes.None);
            SetVehicleType(VehicleTypes.EditorBlank);
        }
        else
        {
            EnableAllCameras(true);
            SetVehicleType(VehicleTypes.None);
        }
    }

    /// <summary>
    /// Backing value for updateCameraClearFlags; it reaches the cameras only when the setter runs.
    /// </summary>
    private static CameraClearFlags _updateCameraClearFlags = CameraClearFlags.Skybox;

    public delegate void EventHandler();
    public delegate void EventHandlerInt(int e);

    public static event EventHandler UpdateCameraSelectedEvent;

    public static void UpdateCameraSelected()
    {
        // The null check skips raising the event when nothing has subscribed.
        if (UpdateCameraSelectedEvent != null) UpdateCameraSelectedEvent();
    }

    public static CameraClearFlags updateCameraClearFlags {
        get {
            return _updateCameraClearFlags;
        }
        // Stores the value and forwards it to the instance, so this needs a VehicleManager whose
        // Start has already set thisInstance.
        set {
            _updateCameraClearFlags = value;
            thisInstance.SetCameraClearFlags(value);
        }
    }

    public void SetVehicleType(VehicleTypes passedVehicleType)
    {
        // The guard makes a call with the current type do nothing, including the event.
        if (passedVehicleType != currentVehicleType)
        {
            currentVehicleType = passedVehicleType;
            // Every switch first disables the rigs and then enables only the chosen one; a type
            // with no case keeps the previous current player and camera.
            DisabledAllVehicles();
            switch (passedVehicleType)
            {
                case VehicleTypes.None:
                    inActiveFPSPlayer.SetActive(true);
                    currentFPSPlayer = inActiveFPSPlayer;
                    currentFPSCamera = inActiveFPSCamera;

                    // Only the None case touches allowBuildingVisibility; the others leave it as
                    // it is.
                    QualityManager.allowBuildingVisibility = false;
                    break;
                case VehicleTypes.Soldier:
                    soldierFPSControls.SetActive(true);
                    soldierFPSPlayer.SetActive(true);
                    currentFPSPlayer = soldierFPSPlayer;
                    currentFPSCamera = soldierFPSCamera;

					// RequireReceiver makes Unity log an error when nothing under the
					// WeaponManager-tagged object handles SelectWeaponAtSpawn.
					GameObject.FindWithTag("WeaponManager").BroadcastMessage("SelectWeaponAtSpawn", currentWeapon, SendMessageOptions.RequireReceiver);
                    break;
				case VehicleTypes.Helicopter:
                    helicopterFPSControls.SetActive(true);
                    helicopterFPSPlayer.SetActive(true);
                    currentFPSPlayer = helicopterFPSPlayer;
                    currentFPSCamera = helicopterFPSCamera;

					GameObject.FindWithTag("WeaponManager").BroadcastMessage("SelectWeaponAtSpawn", 0, SendMessageOptions.RequireReceiver);
                    break;

                case VehicleTypes.EditorCamera:
                    editorCameraFPSControls.SetActive(true);
                    editorCameraFPSPlayer.SetActive(true);
                    currentFPSPlayer = editorCameraFPSPlayer;
                    currentFPSCamera = editorCameraFPSCamera;
                    break;
            }
            UpdateCameraSelected();
        }
    }

    /// <summary>
    /// Each camera and its AudioListener are toggled together on the inactive, soldier and
    /// helicopter rigs; the editor camera rig is not touched.
    /// </summary>
    void EnableAllCameras(bool passedEnabled)
    {
        inActiveFPSCamera.GetComponent<Camera>().enabled = passedEnabled;
        soldierFPSCamera.GetComponent<Camera>().enabled = passedEnabled;
        helicopterFPSCamera.GetComponent<Camera>().enabled = passedEnabled;
        inActiveFPSCamera.GetComponent<AudioListener>().enabled = passedEnabled;
        soldierFPSCamera.GetComponent<AudioListener>().enabled = passedEnabled;
        helicopterFPSCamera.GetComponent<AudioListener>().enabled = passedEnabled;
    }

    /// <summary>
    /// Deactivates the inactive, soldier and helicopter rigs; the editor camera objects are left as
    /// they are.
    /// </summary>
    void DisabledAllVehicles()
    {
        inActiveFPSPlayer.SetActive(false);
        soldierFPSControls.SetActive(false);
        soldierFPSPlayer.SetActive(false);

        helicopterFPSControls.SetActive(false);
        helicopterFPSPlayer.SetActive(false);
    }

    public void SetCameraClearFlags(CameraClearFlags passedCameraClearFlags)
    {
        // Nothing changes unless all three camera references are set; one missing reference skips
        // all three.
        if (inActiveFPSCamera != null && soldierFPSCamera != null && helicopterFPSCamera != null)
        {
            inActiveFPSCamera.GetComponent<Camera>().clearFlags = passedCameraClearFlags;
            soldierFPSCamera.GetComponent<Camera>().clearFlags = passedCameraClearFlags;
            helicopterFPSCamera.GetComponent<Camera>().clearFlags = passedCameraClearFlags;
        }
    }

    /// <summary>
    /// Same all-or-nothing rule as SetCameraClearFlags, applied to the background colour.
    /// </summary>
    public void SetCameraBGColor(Color passedColor)
    {
        if (inActiveFPSCamera != null && soldierFPSCamera != null && helicopterFPSCamera != null)
        {
            inActiveFPSCamera.GetComponent<Camera>().backgroundColor = passedColor;
            soldierFPSCamera.GetComponent<Camera>().backgroundColor = passedColor;
            helicopterFPSCamera.GetComponent<Camera>().backgroundColor = passedColor;
        }
    }
}

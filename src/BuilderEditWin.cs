/*
 * Drives the builder's edit panel. It copies the selected map object's name, ID, position,
 * rotation, floor count and colour-picker state from BuilderManager and BuilderActions into NGUI
 * fields. Text typed into those fields is turned back into transform changes or floor-level
 * requests. Position and rotation edits move the selected GameObject at once and, for position,
 * reposition the gizmos; they then set the object's sendUpdatePosition or sendUpdateRotation flag,
 * and name edits set sendUpdateName. The static instance is set in Awake and cleared on destroy,
 * so callers test it for null before refreshing the panel.
 */
using UnityEngine;

public class BuilderEditWin : MonoBehaviour
{
    public static BuilderEditWin instance;
    public UIInput objectName;
    public UILabel objectID;
    public UIInput objectXPos;
    public UIInput objectYPos;
    public UIInput objectZPos;
    public UIInput objectXRot;
    public UIInput objectYRot;
    public UIInput objectFloorLevels;
    public GameObject objectColor1;
    /// <summary>
    /// Marked non-serialized, so Unity neither saves it nor shows it in the inspector, and it
    /// starts as white on each run.
    /// </summary>
    [System.NonSerialized]
    public Color objectColor = Color.white;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Start runs after the Awake calls of the scene's objects, so BuilderManager.instance is
    /// already assigned here. The gizmos are placed before the fields are filled for the current
    /// selection.
    /// </summary>
    void Start ()
    {
        BuilderManager.instance.UpdateEditGizmoPosition();
        BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
        UpdateEditWindow();
    }

    void OnDestroy ()
    {
        instance = null;
    }

    public void UpdateDisplayObjectName(string passedString)
    {
        objectName.value = passedString;
    }

    /// <summary>
    /// Shows the ID as text, so 1234 becomes "ID: 1234"; ClearEditWindowDisplay passes 0, which
    /// gives "ID: 0".
    /// </summary>
    public void UpdateDisplayObjectID(long passedObjectID)
    {
        objectID.text = "ID: " + passedObjectID;
    }

    public void UpdateDisplayObjectXPos(string passedString)
    {
        objectXPos.value = passedString;
    }

    public void UpdateDisplayObjectYPos(string passedString)
    {
        objectYPos.value = passedString;
    }

    public void UpdateDisplayObjectZPos(string passedString)
    {
        objectZPos.value = passedString;
    }

    public void UpdateDisplayObjectXRot(string passedString)
    {
        objectXRot.value = passedString;
    }

    public void UpdateDisplayObjectYRot(string passedString)
    {
        objectYRot.value = passedString; 
    }

    public void UpdateDisplayFloorLevels(string passedString)
    {
        objectFloorLevels.value = passedString;
    }

    /// <summary>
    /// Blanks the fields and hides the colour picker; BuilderManager.DeselectAll calls it when the
    /// selection is dropped.
    /// </summary>
    public void ClearEditWindowDisplay()
    {
        UpdateDisplayObjectName(string.Empty);
        UpdateDisplayObjectID(0);
        UpdateDisplayObjectXPos(string.Empty);
        UpdateDisplayObjectYPos(string.Empty);
        UpdateDisplayObjectZPos(string.Empty);
        UpdateDisplayObjectXRot(string.Empty);
        UpdateDisplayObjectYRot(string.Empty);
        objectColor1.SetActive(false);
    }

    /// <summary>
    /// Fills the panel only when Edit mode is active, an object is selected, BuilderActions exists
    /// and still holds that ID; otherwise the fields keep what they showed. The helpers below
    /// depend on this guard, since UpdateColorPickers indexes mapObjects without a check of its
    /// own.
    /// </summary>
    public void UpdateEditWindow()
    {
        if ((BuilderManager.instance.currentBuilderMode == BuilderModes.Edit) && (BuilderManager.instance.selectedObjectID != 0) && (BuilderActions.instance != null) && (BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID)))
        {
            UpdateDisplayObjectName(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].objectName);
            UpdateDisplayObjectID(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].objectID);
            UpdateEditWindowPos();
            UpdateEditWindowRot();
            UpdateEditFloorLevels();
            UpdateColorPickers();
        }
    }

    /// <summary>
    /// Precondition: the selected ID must be a key of mapObjects, or the indexer throws
    /// KeyNotFoundException; UpdateEditWindow checks this before calling. The picker is shown only
    /// when the object's properties enable colour picker 1.
    /// </summary>
    public void UpdateColorPickers()
    {
        if (BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].mapObjectProperties.enableColorPicker1)
        {
            objectColor1.SetActive(true);
        }
        else
        {
            objectColor1.SetActive(false);
        }
    }

    /// <summary>
    /// Each axis is passed through MathUtilsExtended.FloatRound1Dec before it is written as text;
    /// with no object selected the fields stay as they are.
    /// </summary>
    public void UpdateEditWindowPos()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            UpdateDisplayObjectXPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.x).ToString());
            UpdateDisplayObjectYPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.y).ToString());
            UpdateDisplayObjectZPos(MathUtilsExtended.FloatRound1Dec(BuilderManager.instance.selectedObject.transform.position.z).ToString());
        }      
    }

    public void UpdateEditWindowRot()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            // The int cast truncates toward zero, so an angle of 89.7 shows as "89". Only X and Y
            // have fields, so Z is not displayed.
            UpdateDisplayObjectXRot(((int)BuilderManager.instance.selectedObject.transform.eulerAngles.x).ToString());
            UpdateDisplayObjectYRot(((int)BuilderManager.instance.selectedObject.transform.eulerAngles.y).ToString());
        }      
    }

    /// <summary>
    /// The ID and key checks make a stale or empty selection do nothing. The flag is set before the
    /// rename so the new name is marked for sending, and the typed text goes to
    /// BuilderActions.UpdateMapObjectName.
    /// </summary>
    public void EditObjectName()
    {
        if ((BuilderManager.instance.selectedObjectID != 0) && (BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID)))
        {            
            BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].sendUpdateName = true;
            BuilderActions.instance.UpdateMapObjectName(BuilderManager.instance.selectedObjectID, objectName.value, false);
        }
    }

    public void UpdateEditFloorLevels()
    {
        if ((BuilderManager.instance.selectedObjectID != 0) && (BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID)))
        {
            // The floor count shown is the number of sub-objects, so an object with three entries
            // in subMapObjects displays "3".
            UpdateDisplayFloorLevels(BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].subMapObjects.Count.ToString());
        }
    }

    /// <summary>
    /// Starts from the current position so only X changes. Vector3 is a struct, so the edited copy
    /// must be assigned back to transform.position to take effect. Both gizmos are then moved to
    /// the new spot before the position is flagged for sending.
    /// </summary>
    public void EditObjectPosX()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            Vector3 updatedVector = BuilderManager.instance.selectedObject.transform.position;
            float.TryParse(objectXPos.value, out updatedVector.x);
            BuilderManager.instance.selectedObject.transform.position = updatedVector;
            BuilderManager.instance.UpdateEditGizmoPosition();
            BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
            SendUpdatePos();
        }
    }

    /// <summary>
    /// Same steps as EditObjectPosX, for the Y axis.
    /// </summary>
    public void EditObjectPosY()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            Vector3 updatedVector = BuilderManager.instance.selectedObject.transform.position;
            float.TryParse(objectYPos.value, out updatedVector.y);
            BuilderManager.instance.selectedObject.transform.position = updatedVector;
            BuilderManager.instance.UpdateEditGizmoPosition();
            BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
            SendUpdatePos();
        }
    }

    /// <summary>
    /// Same steps as EditObjectPosX, for the Z axis.
    /// </summary>
    public void EditObjectPosZ()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            Vector3 updatedVector = BuilderManager.instance.selectedObject.transform.position;
            float.TryParse(objectZPos.value, out updatedVector.z);
            BuilderManager.instance.selectedObject.transform.position = updatedVector;
            BuilderManager.instance.UpdateEditGizmoPosition();
            BuilderManager.instance.UpdateGizmoPlaceHolderPosition();
            SendUpdatePos();
        }
    }

    /// <summary>
    /// Edits the X Euler angle and keeps Y and Z from the current rotation. No gizmo update is
    /// needed because the position does not move; only the rotation is flagged for sending.
    /// </summary>
    public void EditObjectRotX()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            Vector3 updatedVector = BuilderManager.instance.selectedObject.transform.eulerAngles;
            float.TryParse(objectXRot.value, out updatedVector.x);
            BuilderManager.instance.selectedObject.transform.eulerAngles = updatedVector;
            SendUpdateRot();
        }
    }

    /// <summary>
    /// Same steps as EditObjectRotX, for the Y angle.
    /// </summary>
    public void EditObjectRotY()
    {
        if (BuilderManager.instance.selectedObject != null)
        {
            Vector3 updatedVector = BuilderManager.instance.selectedObject.transform.eulerAngles;
            float.TryParse(objectYRot.value, out updatedVector.y);
            BuilderManager.instance.selectedObject.transform.eulerAngles = updatedVector;
            SendUpdateRot();
        }
    }
    /// <summary>
    /// Clamps the typed floor count to the range 1 to 5 and shows the clamped value back in the
    /// field. Text that does not parse makes TryParse yield 0, which clamps to 1, and "7" becomes
    /// 5. The field is rewritten only when its text differs from the result, so "05" parses to 5
    /// and the field is replaced by "5".
    /// </summary>
    public void EditFloorLevels()
    {
        if ((BuilderManager.instance.selectedObjectID != 0) && (BuilderActions.instance.mapObjects.ContainsKey(BuilderManager.instance.selectedObjectID)))
        {
            int updatedFloorLevels = BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID].subMapObjects.Count;
            int.TryParse(objectFloorLevels.value, out updatedFloorLevels);

            if (updatedFloorLevels < 1)
            {
                updatedFloorLevels = 1;
            }
            else if (updatedFloorLevels > 5)
            {
                updatedFloorLevels = 5;
            }

            if (objectFloorLevels.value != updatedFloorLevels.ToString())
            {
                objectFloorLevels.value = updatedFloorLevels.ToString();
            }

            // In online builder mode the change goes to GameManager as a request; offline,
            // BuilderActions applies it directly.
            if (BuilderUtils.IsInBuilderModeOnline())
            {
                GameManager.instance.RequestSetMapObjectSubObjects(BuilderManager.instance.selectedObjectID, updatedFloorLevels);
            }
            else
            {
                BuilderActions.instance.UpdateFloorLevels(BuilderManager.instance.selectedObjectID, updatedFloorLevels);
            }
            
        }
    }

    /// <summary>
    /// Reads the object ID from the selected GameObject's name, which must be the ID in decimal
    /// digits, or long.Parse throws FormatException. This only sets the position flag; nothing is
    /// sent here.
    /// </summary>
    public void SendUpdatePos()
    {
        if ((BuilderManager.instance.selectedObject != null) && (BuilderActions.instance.mapObjects.ContainsKey(long.Parse(BuilderManager.instance.selectedObject.name))))
        {
            BuilderActions.instance.mapObjects[long.Parse(BuilderManager.instance.selectedObject.name)].sendUpdatePosition = true;
        }
    }

    /// <summary>
    /// Uses the same ID lookup as SendUpdatePos and sets the rotation flag instead.
    /// </summary>
    public void SendUpdateRot()
    {
        if ((BuilderManager.instance.selectedObject != null) && (BuilderActions.instance.mapObjects.ContainsKey(long.Parse(BuilderManager.instance.selectedObject.name))))
        {
            BuilderActions.instance.mapObjects[long.Parse(BuilderManager.instance.selectedObject.name)].sendUpdateRotation = true;
        }
    }
}

/*
 * Keeps the scene's map objects in one dictionary keyed by object ID and spawns, edits and deletes
 * them through the static instance set in Awake. AddMapObject instantiates the prefab registered
 * for a type ID and records it as floor 0 of a MapObject. The update methods look an entry up by
 * ID, change its transform or fields, and refresh the edit window, gizmos or map-window count when
 * the object is selected or that window is showing. Floors above 0 are extra prefab copies
 * parented to the root, stacked by AddFloor and RemoveFloor, and SetRoof moves the roof parts to
 * whichever floor is on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuilderActions : MonoBehaviour
{
    public static BuilderActions instance;
    /// <summary>
    /// Number of live map objects shown in the map window; AddMapObject raises it and
    /// DeleteMapObject lowers it.
    /// </summary>
    [NonSerialized]
    public int mapObjectTotalCounter;
    /// <summary>
    /// One-shot flag: the next object added online while in Add mode becomes the selection, and the
    /// flag is cleared at that point.
    /// </summary>
    [NonSerialized]
    public bool selectNextObjectAdded;
    /// <summary>
    /// Every map object by its ID; the root GameObject's name is the same ID as text.
    /// </summary>
    public Dictionary<long, MapObject> mapObjects = new Dictionary<long, MapObject>();
    /// <summary>
    /// Source of IDs for offline copies: BuilderCopyManager increments it and passes the new value
    /// as the object ID.
    /// </summary>
    [NonSerialized]
    public int mapObjectsUniqueIDCounter;
    [NonSerialized]
    public int floorLevels = 1;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Creates a map object from a registered prefab type, or only logs if BuilderObjects is
    /// missing or the type ID has no prefab. An existing entry with the same ID is replaced in
    /// mapObjects. passedLevels is only stored here and no upper floors are built; they come from
    /// UpdateFloorLevels.
    /// </summary>
    public void AddMapObject(long passedObjectID, string passedObjectName, int passedPrefabTypeID, bool passedIsLocked,int passedLevels, bool passedHasRoofAccess, float passedPositionX, float passedPositionY, float passedPositionZ, float passedRotationX, float passedRotationY, string colorObject1)
    {
        if (BuilderObjects.instance != null && BuilderObjects.instance.GetMapObjectPrefabByUID(passedPrefabTypeID) != null)
        {
            // The count rises before the object is built, and the map window shows it only while
            // its Main sub-content is open.
            mapObjectTotalCounter++;
            if (MapWin.instance != null)
            {
                if (MapWin.instance.currentSubContent == BuilderMapWinSubContent.Main)
                {
                    MapWin.instance.UpdateDisplayMapObjectCount(mapObjectTotalCounter.ToString());
                }
            }
            MapObjectPrefab tempMapObjectPrefab = BuilderObjects.instance.GetMapObjectPrefabByUID(passedPrefabTypeID);
            PrefabCategories tempCategory = tempMapObjectPrefab.category;
            GameObject tempGO = Instantiate(tempMapObjectPrefab.prefabObject);
            tempGO.transform.position = new Vector3(passedPositionX, passedPositionY, passedPositionZ);
            // Only the yaw is set from the arguments; X and Z stay as the prefab instance had
            // them.
            tempGO.transform.eulerAngles = new Vector3(tempGO.transform.eulerAngles.x, passedRotationY, tempGO.transform.eulerAngles.z);
            tempGO.name = passedObjectID.ToString();
            MapObject tempMapObject = new MapObject();
            mapObjects[passedObjectID] = tempMapObject;
            mapObjects[passedObjectID].moGameObject = tempGO;
            mapObjects[passedObjectID].moTransform = tempGO.transform;
            // Level 0 of the floor stack is the root GameObject itself; AddFloor counts entries to
            // find the next level, so this entry makes the first added floor level 1.
            mapObjects[passedObjectID].subMapObjects[0] = new SubMapObject();
            mapObjects[passedObjectID].subMapObjects[0].subMapObject = tempGO;
            mapObjects[passedObjectID].objectID = passedObjectID;
            mapObjects[passedObjectID].prefabTypeID = passedPrefabTypeID;
            mapObjects[passedObjectID].objectName = passedObjectName;
            mapObjects[passedObjectID].category = tempCategory;
            mapObjects[passedObjectID].isLocked = passedIsLocked;
            mapObjects[passedObjectID].hasRoofAccess = passedHasRoofAccess;
            mapObjects[passedObjectID].floorLevels = passedLevels;
            // A prefab without MapObjectProperties gets one added, so the colour code below and
            // SetRoof on level 0 have a component to call.
            mapObjects[passedObjectID].mapObjectProperties = tempGO.GetComponent<MapObjectProperties>();
            if (mapObjects[passedObjectID].mapObjectProperties == null)
            {
                mapObjects[passedObjectID].mapObjectProperties = mapObjects[passedObjectID].moGameObject.AddComponent<MapObjectProperties>();
            }
            if (mapObjects[passedObjectID].mapObjectProperties != null)
            {
                mapObjects[passedObjectID].mapObjectProperties.objectID = passedObjectID;
                
                // The hex colour is parsed into both the component and the map object, then the
                // mesh is recoloured from the component's value.
                mapObjects[passedObjectID].mapObjectProperties.objectColor1 = ColorUtils.HexToColor(colorObject1);
                mapObjects[passedObjectID].objectColor1 = ColorUtils.HexToColor(colorObject1);
                mapObjects[passedObjectID].mapObjectProperties.UpdateColorMeshFromCustomMOColors();
            }
            BuilderUtils.SetName(tempGO,passedObjectID.ToString(),true);
            // Selecting the new object happens only online, and only while the builder is in Add
            // mode with selectNextObjectAdded set.
            if (BuilderUtils.IsInBuilderModeOnline() == true)
            {
                Debug.Log("BuilderUtils.IsInBuilderModeOnline = " + BuilderUtils.IsInBuilderModeOnline());
                if (mapObjects.ContainsKey(passedObjectID) == true)
                {
                    if (selectNextObjectAdded == true && BuilderManager.instance.currentBuilderMode == BuilderModes.Add)
                    {
                        selectNextObjectAdded = false;
                        BuilderManager.instance.selectedObjectID = passedObjectID;
                    }
                }
                else
                {
                    Debug.Log("mapObjects does not contain " + passedObjectID);
                }
            }
            
        }
        else
        {
            Debug.Log("either EditorManager or Object prefab does not exist");
        }
    }

    /// <summary>
    /// Renames the entry; the edit window label changes only when passedUpdateDisplay is true and
    /// the object is the selected one in Edit mode. Unknown IDs are only logged.
    /// </summary>
    public void UpdateMapObjectName(long passedObjectID, string passedObjectName, bool passedUpdateDisplay = true)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true)
        {
            mapObjects[passedObjectID].objectName = passedObjectName;
            if (passedUpdateDisplay == true)
            {
                if (BuilderManager.instance.selectedObjectID == passedObjectID)
                {
                    if (BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
                    {
                        BuilderEditWin.instance.UpdateDisplayObjectName(passedObjectName);
                    }
                }
            }
        }
        else
        {
            Debug.Log("mapObjects does not contain " + passedObjectID);
        }
    }

    /// <summary>
    /// An unknown ID does nothing and leaves the counter alone. Destroying the root also destroys
    /// the floors parented to it by AddFloor. The transform check uses Unity's overloaded null, so
    /// an already destroyed object is skipped while its entry is still removed and counted down.
    /// </summary>
    public void DeleteMapObject(long passedObjectID)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true)
        {
            if (mapObjects[passedObjectID].moTransform != null)
            {
                Destroy(mapObjects[passedObjectID].moGameObject);
            }
            mapObjects.Remove(passedObjectID);
            mapObjectTotalCounter--;
            if (MapWin.instance != null && MapWin.instance.currentSubContent == BuilderMapWinSubContent.Main)
            {
                MapWin.instance.UpdateDisplayMapObjectCount(mapObjectTotalCounter.ToString());
            }
        }
    }

    public void UpdateMapObjectIsLocked(long passedObjectID, bool passedIsLocked)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true)
        {
            mapObjects[passedObjectID].isLocked = passedIsLocked;
        }
    }

    /// <summary>
    /// Moves the root, and upper floors follow as children. For the selected object the gizmos are
    /// moved in any mode and the edit window position only in Edit mode. Missing or destroyed
    /// objects are ignored.
    /// </summary>
    public void UpdateMapObjectPosition(long passedObjectID, float passedPosX, float passedPosY, float passedPosZ)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true && mapObjects[passedObjectID].moTransform != null)
        {
            mapObjects[passedObjectID].moTransform.position = new Vector3(passedPosX, passedPosY, passedPosZ);
            if (BuilderManager.instance.selectedObjectID == passedObjectID)
            {
                if (BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
                {
                    BuilderEditWin.instance.UpdateEditWindowPos();
                }
                BuilderManager.instance.UpdateAllActiveGizmoPositions();
            }
        }
    }

    /// <summary>
    /// Recolours the same way AddMapObject does and needs mapObjectProperties to be set, which
    /// AddMapObject ensures.
    /// </summary>
    public void UpdateMapObjectColor(long passedObjectID, string color1)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true && mapObjects[passedObjectID].moTransform != null)
        {
            mapObjects[passedObjectID].objectColor1 = ColorUtils.HexToColor(color1);
            mapObjects[passedObjectID].mapObjectProperties.objectColor1 = ColorUtils.HexToColor(color1);
            mapObjects[passedObjectID].mapObjectProperties.UpdateColorMeshFromCustomMOColors();
        }
    }

    /// <summary>
    /// Unlike AddMapObject, all three Euler angles are written here. Only the edit window is
    /// refreshed, not the gizmo positions.
    /// </summary>
    public void UpdateMapObjectRotation(long passedObjectID, float passedRotX, float passedRotY, float passedRotZ)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true && mapObjects[passedObjectID].moTransform != null)
        {
            mapObjects[passedObjectID].moTransform.eulerAngles = new Vector3(passedRotX, passedRotY, passedRotZ);
            if (BuilderManager.instance.selectedObjectID == passedObjectID)
            {
                if (BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
                {
                    BuilderEditWin.instance.UpdateEditWindowRot();
                }
            }
        }
    }

    /// <summary>
    /// Re-applies the roof to the top floor so its roof blockers follow the new flag; with three
    /// floors that is level 2.
    /// </summary>
    public void SetHasRoofAccess(long passedObjectID, bool passedHasRoofAccess)
    {
        if (mapObjects.ContainsKey(passedObjectID) == true)
        {
            mapObjects[passedObjectID].hasRoofAccess = passedHasRoofAccess;
            SetRoof(passedObjectID, mapObjects[passedObjectID].subMapObjects.Count - 1, true);
        }
    }


    /// <summary>
    /// Adds or removes top floors until subMapObjects.Count equals the requested count, then stores
    /// that count. The ID must exist, since the dictionary indexer throws for unknown keys.
    /// </summary>
    public void UpdateFloorLevels(long passedObjectID, int passedFloorLevels)
    {
        // Zero is raised to one so level 0, the root, is never removed.
        if (passedFloorLevels == 0)
        {
            passedFloorLevels = 1;
        }

        int tempCurrentSubObjectCount = instance.mapObjects[passedObjectID].subMapObjects.Count;

        int tempAmount = 0;
        // Example: with 3 entries and a request for 1, RemoveFloor runs twice and takes levels 2
        // then 1; a request for 5 runs AddFloor twice and makes levels 3 and 4.
        if (passedFloorLevels < tempCurrentSubObjectCount)
        {
            tempAmount = tempCurrentSubObjectCount - passedFloorLevels;
            for (int i = 1; i <= tempAmount; i++)
            {
                RemoveFloor(passedObjectID);
            }
        }
        else if (passedFloorLevels > tempCurrentSubObjectCount)
        {
            tempAmount = passedFloorLevels - tempCurrentSubObjectCount;
            for (int i = 1; i <= tempAmount; i++)
            {
                AddFloor(passedObjectID);
            }
        }
      
        mapObjects[passedObjectID].floorLevels = passedFloorLevels;

        // The edit window's floor display refreshes only in the online builder or the offline
        // editor, and only in Edit mode.
        if (BuilderUtils.IsInBuilderModeOnline() == true || BuilderUtils.IsInEditorOffline() == true)
        {
            if (BuilderManager.instance.currentBuilderMode == BuilderModes.Edit)
            {
                BuilderEditWin.instance.UpdateEditFloorLevels();
            }
        }
    }

    /// <summary>
    /// Stacks one more copy of the prefab on top, at the level equal to the current entry count.
    /// </summary>
    public void AddFloor(long passedObjectID)
    {
        int tempTargetLevel = instance.mapObjects[passedObjectID].subMapObjects.Count;
        float tempOffset = 0f;
      
        if (instance.mapObjects[passedObjectID].mapObjectProperties != null && instance.mapObjects[passedObjectID].mapObjectProperties.boundaryCollider != null)
        {
            tempOffset = instance.mapObjects[passedObjectID].mapObjectProperties.boundaryCollider.bounds.size.y;
        }
        else
        {
            tempOffset = instance.mapObjects[passedObjectID].moGameObject.GetComponent<Collider>().bounds.size.y;
        }
        // Each floor sits one boundary height above the one below: with a 3-unit-tall boundary
        // collider, level 2 goes 6 units above the root. Without a boundaryCollider the root's own
        // Collider is read, so the root must have one.
        tempOffset *= tempTargetLevel;


        // No floor is added when the prefab cannot be found.
        if (BuilderObjects.instance != null && BuilderObjects.instance.GetMapObjectPrefabByUID(instance.mapObjects[passedObjectID].prefabTypeID) != null)
        {
            MapObjectPrefab tempMapObjectPrefab = BuilderObjects.instance.GetMapObjectPrefabByUID(instance.mapObjects[passedObjectID].prefabTypeID);
            GameObject tempGO = Instantiate(tempMapObjectPrefab.prefabObject);
            Vector3 tempPos = instance.mapObjects[passedObjectID].moGameObject.transform.position;
            tempPos.y += tempOffset;
            tempGO.transform.position = tempPos;
            tempGO.transform.rotation = instance.mapObjects[passedObjectID].moGameObject.transform.rotation;
            // Parenting makes the floor follow the root's moves and rotations and be destroyed
            // with it.
            tempGO.transform.parent = instance.mapObjects[passedObjectID].moGameObject.transform;
            BuilderUtils.SetName(tempGO, passedObjectID.ToString(), true);
            BuilderUtils.SetLayer(tempGO, 17, true);
            mapObjects[passedObjectID].subMapObjects[tempTargetLevel] = new SubMapObject();
            mapObjects[passedObjectID].subMapObjects[tempTargetLevel].subMapObject = tempGO;
            mapObjects[passedObjectID].subMapObjects[tempTargetLevel].level = tempTargetLevel;
            // The floor's MapObjectProperties comes from the prefab and is not added when missing;
            // the entry is still stored, but the roof stays where it was.
            mapObjects[passedObjectID].subMapObjects[tempTargetLevel].mapObjectProperties = tempGO.GetComponent<MapObjectProperties>();
            if (mapObjects[passedObjectID].subMapObjects[tempTargetLevel].mapObjectProperties != null)
            {
                // Upper floors hide first-floor-only parts and show the parts kept off the first
                // floor.
                mapObjects[passedObjectID].subMapObjects[tempTargetLevel].mapObjectProperties.EnableFirstFloorOnlyObjects(false);
                mapObjects[passedObjectID].subMapObjects[tempTargetLevel].mapObjectProperties.EnableFirstFloorExcludedObjects(true);
                // The new floor is the top one: it takes the roof parts from the floor below.
                SetRoof(passedObjectID, tempTargetLevel - 1, false);
                SetRoof(passedObjectID, tempTargetLevel, true);
            }
        }
    }
   
    /// <summary>
    /// Destroys the highest level and drops its entry. UpdateFloorLevels keeps at least one entry;
    /// calling this with only level 0 left would destroy the root GameObject itself.
    /// </summary>
    public void RemoveFloor(long passedObjectID)
    {
        int tempTargetLevel = instance.mapObjects[passedObjectID].subMapObjects.Count - 1;
        Destroy(instance.mapObjects[passedObjectID].subMapObjects[tempTargetLevel].subMapObject);
        instance.mapObjects[passedObjectID].subMapObjects.Remove(tempTargetLevel);
        // The floor below becomes the top one and gets the roof parts back.
        if (tempTargetLevel > 0)
        {
            SetRoof(passedObjectID, tempTargetLevel - 1, true);
        }
    }

    /// <summary>
    /// Only the top floor shows its roof parts, and its roof blockers when the roof has no access;
    /// floor 0 is the root object, whose properties sit on the map object.
    /// </summary>
    void SetRoof(long passedObjectID, int passedLevel, bool passedIsTop)
    {
        // AddMapObject never sets subMapObjects[0].mapObjectProperties, hence the branch; other
        // levels use the component AddFloor found.
        MapObjectProperties tempProperties = passedLevel == 0 ? mapObjects[passedObjectID].mapObjectProperties : mapObjects[passedObjectID].subMapObjects[passedLevel].mapObjectProperties;
        tempProperties.EnableRoofOnlyObjects(passedIsTop);
        tempProperties.EnableRoofBlockers(passedIsTop && !mapObjects[passedObjectID].hasRoofAccess);
    }
}

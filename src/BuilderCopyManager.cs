/*
 * Copies the selected map object next to itself along one of six axis directions. The original is
 * pushed by one boundary-cube size in that direction. A new object with the same type, name, lock,
 * roof access and colour is then made at the original's old position and rotation, through
 * GameManager online or BuilderActions offline. The six Copy* methods each pass a fixed direction
 * to CopyObject.
 */
using UnityEngine;

public class BuilderCopyManager : MonoBehaviour
{
    public static BuilderCopyManager instance;

    private CopyDirections currentDirection;
    /// <summary>
    /// Scratch state reused by each CopyObject call; nothing here is needed after a call ends.
    /// </summary>
    private MapObject tempCloneMapObject;
    private Vector3 tempClonePosition;
    private Vector3 tempCloneRotation;
    private MapObject tempMapObject;
    private Vector3 movedPosition;
    private string tempName;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void CopyXPlus()
    {
        CopyObject(CopyDirections.XPlus);
    }

    public void CopyXMinus()
    {
        CopyObject(CopyDirections.XMinus);
    }

    public void CopyZPlus()
    {
        CopyObject(CopyDirections.ZPlus);
    }

    public void CopyZMinus()
    {
        CopyObject(CopyDirections.ZMinus);
    }

    public void CopyYPlus()
    {
        CopyObject(CopyDirections.YPlus);
    }

    public void CopyYMinus()
    {
        CopyObject(CopyDirections.YMinus);
    }

    public void CopyObject(CopyDirections passedDirection)
    {
        currentDirection = passedDirection;
        // A selectedObjectID of 0 means nothing is selected. A non-zero ID must be in mapObjects,
        // since the indexer throws for unknown keys.
        if (BuilderManager.instance.selectedObjectID != 0)
        {
            tempMapObject = BuilderActions.instance.mapObjects[BuilderManager.instance.selectedObjectID];
            movedPosition = tempMapObject.moTransform.position;
            tempCloneMapObject = new MapObject();
            tempCloneMapObject.prefabTypeID = tempMapObject.prefabTypeID;
            tempCloneMapObject.objectName = tempMapObject.objectName;
            tempCloneMapObject.isLocked = tempMapObject.isLocked;
            tempCloneMapObject.hasRoofAccess = tempMapObject.hasRoofAccess;
            // Position and rotation are captured before the original is moved, so the copy lands
            // where the original stood.
            tempClonePosition = tempMapObject.moTransform.position;
            tempCloneRotation = tempMapObject.moTransform.eulerAngles;
            tempCloneMapObject.objectColor1 = tempMapObject.objectColor1;

            // The cube is enabled only while its size is read and is hidden again afterwards.
            // Example: with a 4-unit-wide cube, XPlus moves the original from x 10 to x 14.
            // Without a cube the original stays put and the copy is still made in the same spot.
            if (tempMapObject.mapObjectProperties.boundaryCube != null)
            {
                tempMapObject.mapObjectProperties.boundaryCube.gameObject.SetActive(true);
                if (currentDirection == CopyDirections.XPlus)
                {
                    movedPosition.x += tempMapObject.mapObjectProperties.boundaryCube.bounds.size.x;
                }
                else if (currentDirection == CopyDirections.XMinus)
                {
                    movedPosition.x -= tempMapObject.mapObjectProperties.boundaryCube.bounds.size.x;
                }
                else if (currentDirection == CopyDirections.ZPlus)
                {
                    movedPosition.z += tempMapObject.mapObjectProperties.boundaryCube.bounds.size.z;
                }
                else if (currentDirection == CopyDirections.ZMinus)
                {
                    movedPosition.z -= tempMapObject.mapObjectProperties.boundaryCube.bounds.size.z;
                }
                else if (currentDirection == CopyDirections.YPlus)
                {
                    movedPosition.y += tempMapObject.mapObjectProperties.boundaryCube.bounds.size.y;
                }
                else if (currentDirection == CopyDirections.YMinus)
                {
                    movedPosition.y -= tempMapObject.mapObjectProperties.boundaryCube.bounds.size.y;
                }

                tempMapObject.mapObjectProperties.boundaryCube.gameObject.SetActive(false);

                BuilderActions.instance.UpdateMapObjectPosition(BuilderManager.instance.selectedObjectID, movedPosition.x, movedPosition.y, movedPosition.z);
                tempMapObject.sendUpdatePosition = true;
            }
            else
            {
                Debug.Log("boundaryCube is null");
            }
        
            if (GameManager.instance != null)   
            {
                // Online the server creates the copy; floor count 1 is hard-coded, so the floor
                // count is not carried over.
                GameManager.instance.RequestAddMapObjectDetailed(tempCloneMapObject.prefabTypeID, tempCloneMapObject.objectName, tempCloneMapObject.isLocked, 1, tempCloneMapObject.hasRoofAccess, tempClonePosition.x, tempClonePosition.y, tempClonePosition.z, tempCloneRotation.x, tempCloneRotation.y, ColorUtils.ColorToHex(tempCloneMapObject.objectColor1));
            }
            else
            {
                // Offline the ID comes from the shared counter, and the name is the prefab's
                // display name with that ID appended, so ID 8 appends "8". The floor count is 1
                // here as well.
                BuilderActions.instance.mapObjectsUniqueIDCounter +=1;
                tempName = BuilderObjects.mapObjectPrefabsDictionary[tempCloneMapObject.prefabTypeID].displayName + BuilderActions.instance.mapObjectsUniqueIDCounter;
                BuilderActions.instance.AddMapObject(BuilderActions.instance.mapObjectsUniqueIDCounter, tempName, tempCloneMapObject.prefabTypeID, tempCloneMapObject.isLocked, 1, tempCloneMapObject.hasRoofAccess, tempClonePosition.x, tempClonePosition.y, tempClonePosition.z, tempCloneRotation.x, tempCloneRotation.y, ColorUtils.ColorToHex(tempCloneMapObject.objectColor1));
            }
        }
        else
        {
            Debug.Log("selectedObjectID is 0");
        }

    }
}

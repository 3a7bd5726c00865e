/*
 * Holds the builder's prefab catalogue and its category labels. Each BuilderObjectsCategory adds
 * its prefab array to the static mapObjectPrefabsDictionary in its Awake, and
 * GetMapObjectPrefabByUID looks prefabs up by type ID. objectCategoryByLabels maps the category
 * popup's text to PrefabCategories. MapObjectPrefab describes a placeable prefab, while MapObject
 * is the record for one placed object, carrying the send flags that the edit window sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuilderObjects : MonoBehaviour
{
    public static BuilderObjects instance;
    /// <summary>
    /// Static, so it is shared by every instance and stays filled after this component is
    /// destroyed.
    /// </summary>
    public static Dictionary<int, MapObjectPrefab> mapObjectPrefabsDictionary = new Dictionary<int, MapObjectPrefab>();
    /// <summary>
    /// Keys must match the category popup's item text exactly, since BuilderListWin compares the
    /// popup value against them.
    /// </summary>
    public Dictionary<string, PrefabCategories> objectCategoryByLabels = new Dictionary<string, PrefabCategories>();

    void Awake()
    {
        instance = this;

        objectCategoryByLabels["Architecture"] = PrefabCategories.Architecture;
        objectCategoryByLabels["Game Logic"] = PrefabCategories.GameLogic;
        objectCategoryByLabels["Storage"] = PrefabCategories.Storage;
        objectCategoryByLabels["Terrain"] = PrefabCategories.Terrains;
        objectCategoryByLabels["Decorations"] = PrefabCategories.Decorations;
        objectCategoryByLabels["Blocks"] = PrefabCategories.Blocks;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Returns null, with a log line, for an unknown type ID, so callers must check the result.
    /// </summary>
    public MapObjectPrefab GetMapObjectPrefabByUID(int prefabTypeID)
    {
        if (mapObjectPrefabsDictionary == null)
        {
            Debug.Log("mapObjectPrefabsDictionary = null for " + prefabTypeID);
            return null;
        }
        else if (!mapObjectPrefabsDictionary.ContainsKey(prefabTypeID))
        {
            Debug.Log("mapObjectPrefabsDictionary does not Contain Key prefabTypeID = " + prefabTypeID);
            return null;
        }
        else
        {   
            return mapObjectPrefabsDictionary[prefabTypeID];
        }
    }

    /// <summary>
    /// The first prefab registered for a type ID wins; later duplicates are skipped rather than
    /// throwing, as Dictionary.Add would.
    /// </summary>
    public static void AddObjectArrayToObjectDictionary(MapObjectPrefab[] passedPrefabArray)
    {
        for (int i = 0; i < passedPrefabArray.Length; i++)
        {
            if (!mapObjectPrefabsDictionary.ContainsKey(passedPrefabArray[i].prefabTypeID))
            {
                mapObjectPrefabsDictionary.Add(passedPrefabArray[i].prefabTypeID, passedPrefabArray[i]);
            }
        }
    }
}

/// <summary>
/// Serializable so Unity shows and saves arrays of it in the inspector, as BuilderObjectsCategory
/// uses.
/// </summary>
[Serializable]
public class MapObjectPrefab
{
    public int prefabTypeID;
    public GameObject prefabObject;
    public string displayName = string.Empty;
    public PrefabCategories category;
    public string fileName = string.Empty;
    public bool isLockedByDefault = false;
    public MapObjectSnapType mapObjectSnapType = MapObjectSnapType.Integer;
}

/// <summary>
/// The record for one placed object, stored in BuilderActions.mapObjects under objectID; the edit
/// window shows subMapObjects.Count as its floor count.
/// </summary>
public class MapObject
{
    public long objectID;
    public string objectName = string.Empty;
    public int prefabTypeID;
    public PrefabCategories category;
    public bool isLocked;
    public int floorLevels = 1;
    public MapObjectProperties mapObjectProperties;
    public Dictionary<int,SubMapObject> subMapObjects = new Dictionary<int, SubMapObject>();
    public GameObject moGameObject;
    public Transform moTransform;
    public bool hasRoofAccess = true;
    public bool sendUpdateName = false;
    public bool sendUpdatePosition = false;
    public bool sendUpdateRotation = false;
    public bool sendUpdateScale = false;
    public bool sendUpdateColor = false;
    public Color objectColor1 = Color.white;
    public Color objectColor2 = Color.white;
    public Color objectColor3 = Color.white;
}

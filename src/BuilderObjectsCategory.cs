/*
 * Registers its inspector-assigned prefab array in BuilderObjects' shared dictionary during Awake.
 */
using UnityEngine;

public class BuilderObjectsCategory : MonoBehaviour
{
    public MapObjectPrefab[] mapObjectPrefabs;

    public void Awake()
    {
        BuilderObjects.AddObjectArrayToObjectDictionary(mapObjectPrefabs);
    }
}

/*
 * Statically batches every object tagged Building or Terrain, together with all their descendants,
 * using this object as the batch root, then unloads unused assets and sets
 * QualityManager.allowBuildingVisibility to false. Start runs the batch once unless
 * disableStartBatch is set; otherwise BatchObjects is reached through the static instance, which
 * is held only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticBatcher : MonoBehaviour {

    //Instance
    public static StaticBatcher instance;

    public bool disableStartBatch = false;
    public static bool _disableStartBatch = false;

    List<GameObject> gameObjectsToBatch = new List<GameObject>(10);

    [System.NonSerialized]
    public bool batchingInProgress = false;

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }

    void Start()
    {
        _disableStartBatch = disableStartBatch;

        //Auto run
        if (!disableStartBatch)
            BatchObjects();
    }


    public void BatchObjects()
    {
        batchingInProgress = true;
        // Cleared first so objects gathered by an earlier call are not passed to Combine again.
        gameObjectsToBatch.Clear();

        AddGameObjectsByTag("Building");
        AddGameObjectsByTag("Terrain");

        //Run batch
        StaticBatchingUtility.Combine(gameObjectsToBatch.ToArray(), gameObject);

        //Unload unused assets
        Resources.UnloadUnusedAssets();

        //Other stuff
        batchingInProgress = false;
        // This setter raises UpdateBuildingVisibilityEvent on every assignment, even when the flag
        // is already false.
        QualityManager.allowBuildingVisibility = false;
    }


    void AddGameObjectsByTag(string passedTag)
    {
        GameObject[] foundGameObjects = GameObject.FindGameObjectsWithTag(passedTag);

        if (foundGameObjects.Length > 0)
        {
            for (int i = 0; i < foundGameObjects.Length; i++)
            {
                AddChildrenToList(foundGameObjects[i]);
            }
        }
    }

    void AddChildrenToList(GameObject passedGameObject)
    {
        // Adds each object before its children, depth first, so every descendant of a tagged
        // object is batched whatever its own tag.
        gameObjectsToBatch.Add(passedGameObject);

        if (passedGameObject.transform.childCount > 0)
        {
            //Loop all children
            for (int i = 0; i < passedGameObject.transform.childCount; i++)
            {
                AddChildrenToList(passedGameObject.transform.GetChild(i).gameObject);
            }
        }
    }
}

/*
 * Keeps the first sky object to run Start, remembered in a static field, and deactivates any later
 * copy.
 */
using UnityEngine;

public class SingletonSkyPrefab : MonoBehaviour {

    //Instance
    public static GameObject singletonGameObject;

    void Start()
    {
        if (singletonGameObject == null)
        {
            singletonGameObject = gameObject;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

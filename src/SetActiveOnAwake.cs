/*
 * Activates the assigned targetObject in Awake if it is inactive; a missing target is only logged.
 */
using UnityEngine;

public class SetActiveOnAwake : MonoBehaviour
{
    public GameObject targetObject;

    void Awake()
    {
        if (targetObject == null)
        {
            Debug.Log("targetObject is null");
            return;
        }

        if (!targetObject.activeSelf)
        {
            targetObject.SetActive(true);
        }
    }
}

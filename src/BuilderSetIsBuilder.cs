/*
 * Sets the static isBuilder flag on Awake when there is no GameManager or it is an editor server,
 * and clears it on disable.
 */
using UnityEngine;

public class BuilderSetIsBuilder : MonoBehaviour {
	public static bool isBuilder = false;

    void Awake()
    {
        if (GameManager.instance != null && GameManager.isEditorServer || GameManager.instance == null)
        {
            isBuilder = true;
        }
    }

	void OnDisable()
	{
		isBuilder = false;
	}
}

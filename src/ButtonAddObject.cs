/*
 * On click, stores the prefab type ID as the builder's pending object to add; a zero ID or missing
 * builder only logs.
 */
using UnityEngine;


public class ButtonAddObject : MonoBehaviour 
{
	public UILabel label;
	public int prefabTypeID;

	void OnClick()
	{
		if (BuilderManager.instance != null)
		{
			if (prefabTypeID != 0) 
			{
				BuilderManager.instance.selectedPrefabTypeIDToAdd = prefabTypeID;
			}
			else
			{
				Debug.Log("No uniqueObjectTypeID");
			}
		}
		else
		{
			Debug.Log("No EditorManager");
		}
	}
}

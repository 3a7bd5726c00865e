/*
 * On click, selects a map object in the builder only if BuilderActions already tracks that ID;
 * otherwise, or with a zero ID or no builder, it only logs.
 */
using UnityEngine;


public class ButtonListObject : MonoBehaviour 
{
	public UILabel label;
	public long objectID;
	public ButtonProperties buttonProperties;

	void OnClick()
	{
		if (BuilderManager.instance != null)
		{
			if (objectID != 0) 
			{
				if (BuilderActions.instance.mapObjects.ContainsKey(objectID))
				{
					BuilderManager.instance.selectedObjectID = objectID;
				}
				else
				{
					Debug.Log("mapObjects does not contain " + objectID);
				}
			}
			else
			{
				Debug.Log("No objectID");
			}
		}
		else
		{
			Debug.Log("No EditorManager");
		}
	}
}

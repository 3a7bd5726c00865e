/*
 * On click, either sets the map as the custom-map list's shell and refreshes that list, or selects
 * it in the server creator.
 */
using UnityEngine;


public class ButtonMapSelect : MonoBehaviour 
{
	public long objectID;
	public bool isCustomShell;

	void OnClick()
	{
		if (objectID != 0) 
		{
			if (isCustomShell)
			{
				MapListManager.instance.shellMapID = objectID;
				MapListManager.instance.UpdateCustomMapListUpdatedMaps();
			}
			else
			{
				ServerCreatorManager.instance.SelectMap(objectID);
			}
		}
		else
		{
			Debug.Log("No ID");
		}
	}
}

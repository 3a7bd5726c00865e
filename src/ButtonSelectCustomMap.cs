/*
 * Selects a custom map on click, in builder mode through CustomMapLoader and MapWin, or in game
 * through their InGame counterparts, checked in that order.
 */
using UnityEngine;


public class ButtonSelectCustomMap : MonoBehaviour 
{
	public UILabel label;
	public long mapID;

	void OnClick()
	{
		if (mapID != 0) 
		{
			if (CustomMapLoader.instance != null && MapWin.instance != null) // Builder mode
			{
				// The ID must already be among the loader's loaded map profiles; otherwise nothing
				// is selected and it only logs.
				if (CustomMapLoader.instance.customMapProfiles.ContainsKey(mapID))
				{
					MapWin.instance.selectedMapID = mapID;
				}
				else
				{
					Debug.Log("mapObjects does not contain " + mapID);
				}
			}
			else if (InGameCustomMapLoader.instance != null && InGameMapWin.instance != null) // InGame
			{
				if (InGameCustomMapLoader.instance.customMapProfiles.ContainsKey(mapID))
				{
					InGameMapWin.instance.selectedMapID = mapID;
				}
				else
				{
					Debug.Log("mapObjects does not contain " + mapID);
				}
			}
			else
			{
				Debug.Log("No CustomMapLoader and MapWin, also no InGameCustomMapLoader and InGameMapWin");
			}
		}
		else
		{
			Debug.Log("No mapID");
		}
	}
}

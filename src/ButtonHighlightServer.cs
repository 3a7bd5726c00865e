/*
 * On click, records the server and friend to highlight, switches the menu to the server list,
 * empties it and requests a fresh room listing.
 */
using UnityEngine;


public class ButtonHighlightServer : MonoBehaviour 
{
	/// <summary>
	/// Not serialized, so code sets it rather than the Inspector; an empty value means there is no
	/// server to highlight.
	/// </summary>
	[System.NonSerialized] public string serverID = string.Empty;
	public string friendPlayerID = string.Empty;

	public GameObject cachedGameObject;

	void OnClick()
	{
		if (serverID != string.Empty) 
		{
			Debug.Log("friendPlayerID = " + friendPlayerID);
			ServerManager.instance.serverByRoomIDToHighlight = serverID;
			ServerManager.instance.friendPlayerIDToHighlight = friendPlayerID;
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerList;
			GameServerList.instance.ClearList();
			GameManager.instance.ListRooms();
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}

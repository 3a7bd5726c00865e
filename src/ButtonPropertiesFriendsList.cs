/*
 * Friends-list row parts: edit button, status label, plus server and friend IDs.
 */
using UnityEngine;


public class ButtonPropertiesFriendsList : ButtonProperties 
{
	public ButtonPlayerEditFriend buttonPlayerEditFriend;
	public UILabel statusLabel;

	public string serverID = string.Empty;
	public string friendPlayerID = string.Empty;
}

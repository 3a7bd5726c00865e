/*
 * On click, opens editing for the friend with this playerID; an empty ID only logs.
 */
using UnityEngine;


public class ButtonPlayerEditFriend : MonoBehaviour 
{
	[System.NonSerialized] public string playerID = string.Empty;

	void OnClick()
	{
		if (playerID != string.Empty) 
		{
			FriendsManager.instance.EditFriend(playerID);
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}

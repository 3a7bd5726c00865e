/*
 * On click, asks FriendsManager to delete the friend by its numeric ID; zero only logs.
 */
using UnityEngine;


public class ButtonPlayerDeleteFriend : MonoBehaviour 
{
	[System.NonSerialized] public long friendID;

	void OnClick()
	{
		if (friendID != 0) 
		{
			FriendsManager.instance.DeleteFriend(friendID);
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}

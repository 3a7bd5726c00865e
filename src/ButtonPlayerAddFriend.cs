/*
 * On click, sends a friend request for playerID and then hides the button.
 */
using UnityEngine;


public class ButtonPlayerAddFriend : MonoBehaviour 
{
	[System.NonSerialized] public string playerID = string.Empty;

	void OnClick()
	{
		if (playerID != string.Empty) 
		{
			FriendsManager.instance.AddFriend(playerID);
			this.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}

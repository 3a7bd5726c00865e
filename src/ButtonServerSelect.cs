/*
 * On click, joins the server with this objectID; zero only logs.
 */
using UnityEngine;


public class ButtonServerSelect : MonoBehaviour 
{
	public long objectID;

	void OnClick()
	{
		if (objectID != 0) 
		{
			ServerManager.instance.JoinServer(objectID);
		}
		else
		{
			Debug.Log("No ID");
		}
	}
}

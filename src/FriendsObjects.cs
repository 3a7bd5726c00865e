/*
 * Holds friend profiles indexed both by object id and by player id, for the friends lists to read
 * through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FriendsObjects : MonoBehaviour
{
	public static FriendsObjects instance;
	public Dictionary<long, FriendObjectProfile> objectProfilesByObjectID = new Dictionary<long, FriendObjectProfile>();
	public Dictionary<string, FriendObjectProfile> objectProfilesByFriendPlayerID = new Dictionary<string, FriendObjectProfile>();
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}

	public FriendObjectProfile GetObjectProfileByTypeID (long typeID)
	{
		if (objectProfilesByObjectID == null)
		{
			Debug.LogError("GetObjectProfileByTypeID is not filled in");
			return null;
		}
		
		// An unknown id returns the profile under id 0; if id 0 is absent, the indexer throws
		// KeyNotFoundException.
		if (!objectProfilesByObjectID.ContainsKey(typeID))
		{
			return objectProfilesByObjectID[0];	
		}
		
		return objectProfilesByObjectID[typeID];
	}
}

[System.Serializable]
public class FriendObjectProfile
{
	public long objectID = 0;
	public string playerID = string.Empty;
	public string displayName = string.Empty;
	/// <summary>
	/// The status is kept as the enum name string, which is the form FriendsList compares against.
	/// </summary>
	public string status = FriendsManager.friendRequestStatuses.N.ToString();
	public string currentApp = DBKeys.NoApp;
	public bool isOnline = false;
	public bool isInGame = false;
	public string roomID = string.Empty;
	public DateTime updateDateTime;
}

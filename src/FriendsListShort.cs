/*
 * Lists only friends marked online, as one column of buttons showing the colored display name.
 * Offline friends and ids not found in FriendsObjects get no button, and nothing is logged for
 * them.
 */
using UnityEngine;

public class FriendsListShort : ListBase
{
	public static FriendsListShort instance;
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	void Start ()
	{
		yPositionHeightOffset = 18.0f;
		yPositionSpacer = 2.0f;
	}
	
	public void GetList ()
	{
		ClearList();
		AddAllProfiles();
		ReAlignList();	
	}
	
	public void AddAllProfiles ()
	{
		foreach(var entry in FriendsObjects.instance.objectProfilesByObjectID)					
		{
			AddButtonToList(entry.Key);
		}
	}
	
	public override void AddButtonToList (long passedObjectID)
	{
		if (FriendsObjects.instance.objectProfilesByObjectID.ContainsKey(passedObjectID))
		{
			// Only online friends get a button, so listButtons holds just a subset of the profile
			// keys.
			if (FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].isOnline == true)
			{
				GameObject updateButton = Instantiate(buttonPrefab);
				updateButton.transform.parent = targetParent.transform;
				updateButton.transform.localScale = new Vector3(1,1,1);
				// The prefab must have ButtonProperties with a label assigned.
				ButtonProperties bp = updateButton.GetComponent<ButtonProperties>(); // we need to attachthis for it to work in the editor
				bp.label.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].displayName);
				listButtons[passedObjectID] = updateButton;
			}
		}
	}
}

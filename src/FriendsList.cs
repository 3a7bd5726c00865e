/*
 * Builds a grid of friend buttons, three per row, from the profiles in FriendsObjects, each
 * showing the colored display name and a status line. GetList clears, adds and realigns the list
 * in that order. The status line uses the first rule that matches. If the status is G and the app
 * is known, it shows the game's name. Otherwise it shows the localized status text. Failing that,
 * it shows the time since the last update in minutes, hours or days, and it is blank beyond 345
 * days.
 */
using UnityEngine;
using System;

public class FriendsList : ListBase
{
	public static FriendsList instance;
	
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
		yPositionHeightOffset = 30.0f;
		yPositionSpacer = 5.0f;
		xPositionWidthOffset = 114.0f;
		xPositionSpacer = 15.0f;
		buttonsPerLine = 3;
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
			GameObject updateButton = Instantiate(buttonPrefab);
			updateButton.transform.parent = targetParent.transform;
			updateButton.transform.localScale = new Vector3(1,1,1);
			// The button prefab must carry ButtonPropertiesFriendsList, because its label,
			// edit-friend button and status label are all written here.
			ButtonPropertiesFriendsList bp = updateButton.GetComponent<ButtonPropertiesFriendsList>(); // we need to attachthis for it to work in the editor
			bp.label.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].displayName);
			bp.buttonPlayerEditFriend.playerID = FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].playerID;
			// A friend with status G whose app is in gameTypeStrings shows that game's name; a G
			// friend whose app is not listed falls through to the later rules.
			if (FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status == FriendsManager.friendRequestStatuses.G.ToString() && GameManager.instance.gameTypeStrings.ContainsKey(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].currentApp))
    		{
				bp.statusLabel.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, GameManager.instance.gameTypeStrings[FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].currentApp]);
			}
			else if (FriendsManager.instance.friendStatusLocale.ContainsKey(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status) && FriendsManager.instance.friendStatusLocale[FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status] != string.Empty)
			{
				// A status with a non-empty locale key in friendStatusLocale shows that key's
				// localized text.
				bp.statusLabel.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, Localization.Get(FriendsManager.instance.friendStatusLocale[FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status]));
			}
			else if (DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalHours < 1.0f)
			{
				// Under one hour, the label shows whole minutes, truncated by the int cast: 59.9
				// minutes since updateDateTime shows 59.
				bp.statusLabel.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, ((int)DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalMinutes).ToString() + " " + Localization.Get("Minutes"));
			}
			else if (DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalDays < 1.0f)
			{
				// From one hour up to one day, the label shows whole hours, so 23.5 hours shows
				// 23.
				bp.statusLabel.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, ((int)DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalHours).ToString() + " " + Localization.Get("Hours"));
			}
			else if (DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalDays < 345.0f)
			{
				// From one day up to 345 days, the label shows whole days; anything older leaves
				// the status label empty.
				bp.statusLabel.text = ColorUtils.GetColoredFriendText(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].status, ((int)DateTime.UtcNow.Subtract(FriendsObjects.instance.objectProfilesByObjectID[passedObjectID].updateDateTime).TotalDays).ToString() + " " + Localization.Get("Days"));
			}
			else
			{
				bp.statusLabel.text = string.Empty;	
			}
			
			listButtons[passedObjectID] = updateButton;
		}
		else
		{
			Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID + " is not in the dictionary");	
		}
	}
}

using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PlayerIOClient;

// This script controls the adding, deleting, removing, and viewing of friends list data

public class FriendsManager : MonoBehaviour {

	public static FriendsManager instance;

	public UIToggle friendsUIToggle;

	public int friendsTotal = 0;
	public int friendsOnline = 0;

	private float lastUpdateTime = -1f;

	private bool isUpdatingList = false;

	// Friend Status: G in game, Y online, N offline
	public enum friendRequestStatuses { G, Y, N }

	// Friend Status
	public Dictionary<string, string> friendStatusLocale = new Dictionary<string, string> ();

	// this object is used for showing the friends edit / options menu
	public GameObject friendsEditMenu;
	public GameObject editJoinServerButton;
	public string friendPlayerIDToEdit;
	public UILabel friendToEditLabel;

	/// <summary>
	/// Status codes map to localization keys: G is in game, Y is online, and N is an empty key.
	/// </summary>
	void Awake () {
		instance = this;
		friendStatusLocale ["G"] = "InGame";
		friendStatusLocale ["N"] = string.Empty;
		friendStatusLocale ["Y"] = "Online";
	}

	public void SetMenuSelection() {

		switch(GameManagerMenu.thisInstance.displayScreenType) {

		case GameManagerMenu.DisplayScreenTypes.FriendList:
			friendsUIToggle.value = true;
			break;

		default:
			// Don't need to do anything
			break;
		}
	}

	// This method is for showing the edit friends menu, it uses the FriendsObjects class to retrieve all the info, most should already be up to date however the roomID which we need for joining is what needs checking
	public void EditFriend(string userID) {
		if (FriendsObjects.instance.objectProfilesByFriendPlayerID.ContainsKey (userID)) {
			friendsEditMenu.SetActive(true);
			friendToEditLabel.text = ColorUtils.GetColoredFriendText (FriendsObjects.instance.objectProfilesByFriendPlayerID [userID].status, FriendsObjects.instance.objectProfilesByFriendPlayerID [userID].displayName);
			friendPlayerIDToEdit = userID;

			// if there is a roomID and the player is in game, we can show the join server button
			if (FriendsObjects.instance.objectProfilesByFriendPlayerID [friendPlayerIDToEdit].roomID != string.Empty && FriendsObjects.instance.objectProfilesByFriendPlayerID [friendPlayerIDToEdit].status == "G") {
				editJoinServerButton.SetActive(true);
			} else {
				editJoinServerButton.SetActive(false);
			}

		} else {
			friendsEditMenu.SetActive(false);
		}
	}

	public void ViewCurrentFriendsProfile() {
		// we want to get the extended player profile right away, so we make these changes after checking that the player profile exists in the database
		
		GameManagerMenu.thisInstance.loginTitleMessage = "Processing Player Profile Request";
		GameManager.showProfiles = false;
		
		GameManagerMenu.thisInstance.netPlayerProfileID = friendPlayerIDToEdit;
		GameManager.instance.RequestExtendedPlayerProfile (friendPlayerIDToEdit);
		
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
	}
	
	public void HighlightCurrentFriendsServer() {
		
		Debug.Log ("friendPlayerID = " + friendPlayerIDToEdit);

		// we send a highlight after we have joined the lobby, via GameManager
		ServerManager.instance.serverByRoomIDToHighlight = FriendsObjects.instance.objectProfilesByFriendPlayerID [friendPlayerIDToEdit].roomID;
		ServerManager.instance.friendPlayerIDToHighlight = friendPlayerIDToEdit;
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerList;
		
		GameServerList.instance.ClearList ();
		GameManager.instance.ListRooms ();
	}

	//
	// These methods relate specifically to the AddFriends stuff
	//

	public void AddFriend(string userID) {

		if (GameManager.isLoggedInAsGuest) {
			MenuManager.instance.NewPopUp ("Please login to add friends.");
		} else {

			// guest check
			if (userID.StartsWith ("Guest")) {
				MenuManager.instance.NewPopUp ("Guests cannot be friends.");
			} else if (userID == GameManager.yourPlayerID) {
				MenuManager.instance.NewPopUp ("You cannot Add yourself.");
			} else {
				GameManager.instance.AddFriend (userID);
			}
		}

	}

	//
	// These methods relate specifically to the FriendsList stuff
	//

	public void DeleteCurrentFriend() {
		if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.FriendList) {
			friendsEditMenu.SetActive(false);
		}
		GameManager.instance.DeleteFriend (FriendsObjects.instance.objectProfilesByFriendPlayerID [friendPlayerIDToEdit].objectID);
	}

	public void DeleteFriend(long friendsID) {
		if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.FriendList) {
			friendsEditMenu.SetActive(false);
		}
		GameManager.instance.DeleteFriend (friendsID);
	}

	//
	// These methods relate the Friends System in general
	//

	public void UpdateFriendsListDelayed(float timeDelay) {
		StartCoroutine (UpdateFriendsListAfterDelay(timeDelay));
	}
	
	private IEnumerator UpdateFriendsListAfterDelay(float timeDelay) {
		
		// Waiting one fixed update first means the delay starts after the current physics step.
		yield return new WaitForFixedUpdate ();
		yield return new WaitForSeconds (timeDelay);
		
		UpdateFriendsList ();
	}

	public void UpdateFriendsListTimed(float timeOffset = 60f) {
		// Only refreshes while in the info room and at most once per timeOffset seconds. Any call
		// to UpdateFriendsList resets the timer.
		if (GameManager.joinedInfoRoom && Time.time > lastUpdateTime + timeOffset) {
			UpdateFriendsList();
		}
	}

	public void UpdateFriendsList() {

		// This will query all of the current players friend objects

		// Also close the friends screen in case we're updating from a popup
		friendsEditMenu.SetActive(false);

		// The timestamp is set even when a load is already running, so a skipped call still counts
		// as an update.
		lastUpdateTime = Time.time;
		// isUpdatingList stops overlapping loads; both callbacks reset it.
		if(!isUpdatingList) {

			isUpdatingList = true;

			// Check status of all friends
			friendsTotal = 0;
			friendsOnline = 0;

			// Clear the current list, as we could be updating from multiple sources.
			FriendsObjects.instance.objectProfilesByObjectID.Clear ();
			FriendsObjects.instance.objectProfilesByFriendPlayerID.Clear ();
			
			// Loads at most 50 friend rows indexed by your player ID.
			GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("FriendsList", "OIndex", null, GameManager.yourPlayerID, GameManager.yourPlayerID, 50,
			                                                delegate(PlayerIOClient.DatabaseObject[] resultArray) {
				
				if(resultArray != null && resultArray.Length > 0) {

					foreach (PlayerIOClient.DatabaseObject result in resultArray) {
						FriendObjectProfile friendObjectProfile = new FriendObjectProfile();
						
						friendObjectProfile.objectID = result.GetLong("I");
						
						// PIndex
						if (result.Contains ("P")) {
							friendObjectProfile.playerID = result.GetString ("P");
							friendObjectProfile.displayName = ColorUtils.ReplaceSimpleName (result.GetString ("P"));
						}
						
						friendObjectProfile.updateDateTime = DateTime.MinValue;
						if(result.Contains("D")) {
							friendObjectProfile.updateDateTime = result.GetDateTime("D");
						}
						
						// AIsOnline
						if(result.Contains("L")) {
							friendObjectProfile.isOnline = result.GetBool("L");
						}
						
						// ASRIndex
						if(result.Contains("M")) {
							friendObjectProfile.isInGame = result.GetBool("M");
						}
						
						// Convert the date and check that the status matches, (should set them occaisionally to offline if no update)
						if(friendObjectProfile.isOnline) {
							// A friend marked online whose last update is over 120 minutes old
							// counts as offline. A missing D defaults to MinValue, so such rows
							// always go offline.
							double timePassed = DateTime.UtcNow.Subtract(friendObjectProfile.updateDateTime).TotalMinutes;
							if (timePassed > 120f) {
								friendObjectProfile.isOnline = false;
							}
						}
						
						// AIsOnline
						if(friendObjectProfile.isOnline) {
							friendsOnline ++;
							
							// AStatus
							if(result.Contains("S")) {
								friendObjectProfile.status = result.GetString("S");
							}
							
							// ARoomID
							if(result.Contains("R")) {
								friendObjectProfile.roomID = result.GetString("R");
							}
							
							if(result.Contains("A")) {
								friendObjectProfile.currentApp = result.GetString("A");
							}
						}
						
						FriendsObjects.instance.objectProfilesByObjectID [friendObjectProfile.objectID] = friendObjectProfile;
						FriendsObjects.instance.objectProfilesByFriendPlayerID [friendObjectProfile.playerID] = friendObjectProfile;
						friendsTotal++;
					}
				}
				
				// Update the screens, incase the current view is the shortcut/list/playerprofile
				FriendsListShort.instance.GetList ();
				
				if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.FriendList) {
					FriendsList.instance.GetList ();
				}
				
				if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.NetPlayerProfile) {
					PlayerProfileManager.instance.UpdateAll ();
				}

				isUpdatingList = false;
			},
			                                                delegate(PlayerIOError error) {
				
				Debug.Log("failed = " + error.ToString());

				isUpdatingList = false;
			});
		}
	}

	public void SetFriendStatus(bool isOnline, bool isInGame, string status) {
		
		// This writes your status onto every row the PIndex query returns, up to 201.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("FriendsList", "PIndex", null, GameManager.yourPlayerID, GameManager.yourPlayerID, 201, 
		                                                delegate(PlayerIOClient.DatabaseObject[] resultArray) {
			
			if(resultArray != null && resultArray.Length > 0) {
				foreach (PlayerIOClient.DatabaseObject result in resultArray) {
					
					result.Set("A", GameManager.GetCurrentGameDBKey());

					// AIsOnline
					result.Set ("L", isOnline);
					
					// AIsInGame
					result.Set ("M", isInGame);
					
					// AStatus
					result.Set ("S", status);
					
					// AUpdateDateTime - Note these are set to GMT, headers will need to be set accordingly
					result.Set ("D", DateTime.UtcNow);
					
					// ARoomID
					if(GameManager.instance.currentRoomID != string.Empty && !GameManager.isEditorServer) {
						result.Set ("R", GameManager.instance.currentRoomID);
					} else {
						result.Set ("R", string.Empty);
					}
					
					result.Save(delegate() {
						
					},
					delegate(PlayerIOError error) {
						Debug.Log("Error: Could Not SetFriendStatus to " + result.Key);
					});
				}
			}
			
		},
		                                                delegate(PlayerIOError error) {
			
			Debug.Log("failed = " + error.ToString());
			
		});
	}

}

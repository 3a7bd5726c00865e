/*
 * Builds the joinable server list and joins a chosen server. UpdateGameServerList empties the
 * shared MapListObjects dictionary and refills it with one MapProfile per PlayerIO room whose
 * RoomData names a known map and a valid game mode, deciding whether each is full, joinable,
 * unavailable or needs an update, then redraws GameServerList. JoinServer reads an entry from that
 * dictionary by list ID and starts the scene load. RefreshList and SetMenuSelection dispatch on
 * the current menu screen, and isMapBuilder, set while building the list, picks the map profile
 * set JoinServer uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerManager : MonoBehaviour {
	
	public static ServerManager instance;
	
	public UIToggle serverListUIToggle;
	public UIToggle createServerUIToggle;
	public UIToggle createServerOptionsUIToggle;

	public UIToggle builderServerListUIToggle;
	public UIToggle createBuilderServerUIToggle;
	public UIToggle createBuilderServerOptionsUIToggle;
	
	/// <summary>
	/// Room ID whose entry is marked highlighted the next time the list is built.
	/// </summary>
	[System.NonSerialized]
	public string serverByRoomIDToHighlight = string.Empty;
	public string friendPlayerIDToHighlight = string.Empty;
	
	/// <summary>
	/// Set from the screen type on each list build and reused by JoinServer, so joining looks up
	/// the same map profile set the list was built from.
	/// </summary>
	private bool isMapBuilder;
	
	public Dictionary<ServerAvailability,string> availabilityLocale = new Dictionary<ServerAvailability, string>();
	
	void Awake() {
		instance = this;

		availabilityLocale[ServerAvailability.FullServer] = "Full";
		availabilityLocale[ServerAvailability.Join] = "Join";
		availabilityLocale[ServerAvailability.Unavailable] = "Unavailable";
		availabilityLocale[ServerAvailability.UpdateRequired] = "UpdateRequired";
	}

	public void SetMenuSelection() {
		// Only the toggle for the current screen is switched on; other screens leave all six
		// toggles as they are.
		switch(GameManagerMenu.thisInstance.displayScreenType) {
			case GameManagerMenu.DisplayScreenTypes.ServerList:
				serverListUIToggle.value = true;
				break;
			case GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps:
				createServerUIToggle.value = true;
				break;
			case GameManagerMenu.DisplayScreenTypes.ServerCreatorOptions:
				createServerOptionsUIToggle.value = true;
				break;
			case GameManagerMenu.DisplayScreenTypes.BuilderServerList:
				builderServerListUIToggle.value = true;
				break;
			case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps:
				createBuilderServerUIToggle.value = true;
				break;
			case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions:
				createBuilderServerOptionsUIToggle.value = true;
				break;
		}
	}
	
	public void RefreshList() {
	
		switch(GameManagerMenu.thisInstance.displayScreenType) {
		case GameManagerMenu.DisplayScreenTypes.ServerList:
			GameServerList.instance.ClearList();
			GameManager.instance.ListRooms();
			break;
		// Only the builder list is rebuilt straight away here; the normal list case just clears
		// and requests rooms.
		case GameManagerMenu.DisplayScreenTypes.BuilderServerList:
			GameServerList.instance.ClearList();
			GameManager.instance.ListEditorRooms();
			UpdateGameServerList();
			break;
		case GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps:
		case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps:
			MapListManager.instance.UpdateStandardMapList();
			break;
		}
	}
	
	public void UpdateGameServerList() {
		//Clear out profiles and UI objects, we will replace them.
		MapListObjects.instance.mapListObjectsByID.Clear();
		
		isMapBuilder = false;
		if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerList) {
			isMapBuilder = true;
		}
		
		if(GameManagerMenu.thisInstance.roomInfoList != null) {
			// List IDs start at 1 and grow for every room with a known map, even ones skipped
			// below for a custom map name or bad game mode, so IDs can have gaps: rooms A, B, C
			// with B skipped get IDs 1 and 3.
			int thisID = 0;
			
			foreach(PlayerIOClient.RoomInfo rInfo in GameManagerMenu.thisInstance.roomInfoList) {
				
				//Make sure RoomData contains MapID
				if(!rInfo.RoomData.ContainsKey("MapID")) {
					Debug.LogWarning("rInfo.RoomData does not contain key MapID, find out why, isMapBuilder = " + isMapBuilder.ToString());
				}
				
				if(rInfo.RoomData.ContainsKey("MapID")) {
					//Make sure we have a valid profile
					if(MapManager.mapProfiles.ContainsKey(rInfo.RoomData["MapID"]) || MapManager.mapProfilesEdit.ContainsKey(rInfo.RoomData["MapID"])) {
						// The map ID must exist in the normal or edit profiles, and GetMapProfile
						// must also find it for the current mode.
						if(MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder) != null) {
						
							//Increase the list ID
							thisID = thisID + 1;
							
							int gameModeIndex = 0;
							
							// The game mode must parse and fall inside
							// GameManager.GameModeStringTypes so it can index the name array and
							// cast to GameModeTypes; rooms named "Custom Map" are left out.
							if(rInfo.RoomData.ContainsKey("MapName") && rInfo.RoomData["MapName"] != "Custom Map" && rInfo.RoomData.ContainsKey("GameMode")
							   && int.TryParse(rInfo.RoomData["GameMode"], out gameModeIndex)
							   && gameModeIndex >= 0 && gameModeIndex < System.Linq.Enumerable.Count(GameManager.GameModeStringTypes)) {
							
								MapProfile newMapProfile = new MapProfile();
								newMapProfile.objectID = thisID;
								
								//PlayerIO room id
								newMapProfile.roomID = rInfo.Id;
								newMapProfile.isMapBuilder = isMapBuilder;
								
								newMapProfile.mapID = MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapID;
								newMapProfile.mapIDLong = MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapIDLong;
								newMapProfile.mapImageName = MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapImageName;
								newMapProfile.gameMode = (GameManager.GameModeTypes)gameModeIndex;
								newMapProfile.gameModeName = GameManager.GameModeStringTypes[gameModeIndex];

								newMapProfile.mapName = MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapName;

								if(serverByRoomIDToHighlight == newMapProfile.roomID) {
									newMapProfile.isHighlighted = true;
								}
								
								// A blank server name falls back to the PlayerIO room ID.
								if(rInfo.RoomData["ServerName"] != string.Empty) {
									newMapProfile.serverName = rInfo.RoomData["ServerName"];
								} else {
									newMapProfile.serverName = rInfo.Id;
								}
								
								float mapVersionNumber = 1.01f;
								int mapVersionNumberInt = 100;
								
								// A missing version defaults to 100; an unparseable one becomes 0
								// because int.TryParse zeroes its output on failure.
								if(rInfo.RoomData.ContainsKey("MapVersionNumber")) {
									int.TryParse(rInfo.RoomData["MapVersionNumber"], out mapVersionNumberInt);
									mapVersionNumber = mapVersionNumberInt * 0.01f;
								}
								
								newMapProfile.mapVersionNumber = mapVersionNumberInt;
								
								//Note, this is facebook ONLY FORCED CLAN
								if(rInfo.RoomData.ContainsKey("MapName")) {
									newMapProfile.mapName = rInfo.RoomData["MapName"];
								}
								
								// CurrentPlayers in RoomData overrides the connection count; if it
								// fails to parse the count becomes 0.
								int newCurrentPlayers = rInfo.OnlineUsers;
								if(rInfo.RoomData.ContainsKey("CurrentPlayers")) {
									int.TryParse(rInfo.RoomData["CurrentPlayers"], out newCurrentPlayers);
								}
								
								newMapProfile.currentPlayers = newCurrentPlayers;
								
								// Defaults to 40 when MaxPlayers is absent; an unparseable value
								// gives 0, which makes the room count as full.
								int newMaxPlayers = 40;
								
								//Overrideable max maxPlayers for clans or other things that don't support the new way of looking at maxPlayers
								if(rInfo.RoomData.ContainsKey("MaxPlayers")) {
									int.TryParse(rInfo.RoomData["MaxPlayers"], out newMaxPlayers);
								}

								newMapProfile.maxPlayers = newMaxPlayers;
								
								if(rInfo.RoomData.ContainsKey("CurrentPing")) {
									newMapProfile.ping = rInfo.RoomData["CurrentPing"];
								}
								
								long newCustomMapID = 0;
								
								if(rInfo.RoomData.ContainsKey("C")) {
									long.TryParse(rInfo.RoomData["C"], out newCustomMapID);
								}
								
								newMapProfile.customMapID = newCustomMapID;

								//You can join if: (You're not a mobile, and there is room for 1 more)
								if((newCurrentPlayers >= newMaxPlayers || rInfo.OnlineUsers == 45) && GameManager.instance.currentBuildTarget != RuntimePlatform.OSXEditor) {
									// Chosen when the count reaches the maximum (e.g. 40 of 40) or
									// OnlineUsers equals 45, except that builds targeting
									// OSXEditor skip this check.
									newMapProfile.availability = ServerAvailability.FullServer;
								} else {
									// Otherwise the versions decide: a room version above the
									// local profile's (e.g. 105 against 104) needs an update, one
									// below it is unavailable, and only equal versions can be
									// joined.
									if(MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder) == null || MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapVersionNumber < mapVersionNumberInt) {
										newMapProfile.availability = ServerAvailability.UpdateRequired;
									} else {
										if(MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapVersionNumber > mapVersionNumberInt) {
											
											Debug.Log ("internal mapversion = " + MapManager.GetMapProfile(rInfo.RoomData["MapID"], isMapBuilder).mapVersionNumber +
											", mapver = " + mapVersionNumberInt);
											
											//It probably isn't loaded!
											newMapProfile.availability = ServerAvailability.Unavailable;
										} else {
											newMapProfile.availability = ServerAvailability.Join;
										}
									}
								}
								
								//Note, this is facebook ONLY FORCED CLAN
								bool belongsToCreatorsClan = false;
								
								// Only the exact string "True", as bool.ToString writes it in the
								// server creator, marks a clan server.
								if(rInfo.RoomData.ContainsKey("BelongsToCreatorsClan") && rInfo.RoomData["BelongsToCreatorsClan"] == "True") {
									belongsToCreatorsClan = true;
								}
								
								//Note, this is facebook ONLY FORCED CLAN
								if(belongsToCreatorsClan) {
									// Clan servers show the clan tag and name as the creator and
									// prefix the tag to the server name.
									newMapProfile.serverCreator = rInfo.RoomData["BelongsToClanTag"] + " " + rInfo.RoomData["BelongsToClanName"];
									newMapProfile.serverName = rInfo.RoomData["BelongsToClanTag"] + " " + rInfo.RoomData["ServerName"];
								} else if(rInfo.RoomData["ServerCreator"] != null && rInfo.RoomData["ServerCreator"] != string.Empty) {
									newMapProfile.serverCreator = rInfo.RoomData["ServerCreator"];
									// The creator string has the substrings "simple" and "kong"
									// removed before display.
									newMapProfile.serverCreator = newMapProfile.serverCreator.Replace("simple", string.Empty);
									newMapProfile.serverCreator = newMapProfile.serverCreator.Replace("kong", string.Empty);
								}
						
								//Add profile
								MapListObjects.instance.mapListObjectsByID.Add(thisID, newMapProfile);
							}
						}
					}
				}
			}
		}

	// The redraw runs even when roomInfoList is null, showing the emptied list.
	GameServerList.instance.GetList();

	}
	
	public void JoinServer(long serverListObjectID) {
		if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerList) {
			GameManager.isEditorServer = true;
		} else {
			GameManager.isEditorServer = false;
		}
		
		// serverListObjectID must be a list ID from the last UpdateGameServerList; the scene name
		// comes from the local profile found with that build's isMapBuilder value.
		AssetBundleSceneLoader.thisInstance.LoadScene(MapManager.GetMapProfile(MapListObjects.instance.mapListObjectsByID[serverListObjectID].mapID, isMapBuilder).sceneName, "SceneLoaded");
		GameManager.mapNameToDownload = MapListObjects.instance.mapListObjectsByID[serverListObjectID].mapID;
		GameManager.instance.roomNameToJoin = MapListObjects.instance.mapListObjectsByID[serverListObjectID].roomID;
		GameManager.currentGameMode = MapListObjects.instance.mapListObjectsByID[serverListObjectID].gameMode;
		GameManagerMenu.thisInstance.loginTitleMessage = "Loading";
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoadingMapProcessingScreen;
		
		LoadingManager.instance.SetLoadingMapInfo(serverListObjectID);
		
	}
	
}

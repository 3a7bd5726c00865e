/*
 * Holds the player's session against the game server. Login runs as a chain of callbacks: Start,
 * StartLoginConnection, LoginConnected, PlayerObjectLoaded and InfoRoomJoined, ending on the
 * server list. After a map's scene loads, SceneLoaded or EditorLoaded calls JoinGameRoom, and
 * GameRoomJoined sets up the room. Each open connection fills a queue in netRooms that Update
 * drains in order on the game's frame, and HandleMessage dispatches the messages. Many static
 * fields here, such as players, yourPlayerID, spawn state and request counters, are shared with
 * the other managers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using PlayerIOClient;

/// <summary>
/// Holds the session: the login client, the game, voice and info connections and what the game
/// knows of the player and the room. Each request is sent as the NetKeys message of the same name,
/// and each message from the server is queued on its NetRoom and handed on in Update.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the other managers reach the session through it.
	/// </summary>
	public static GameManager instance;

	// The number of a mode goes into room data and BigDB field M, so the order stays.
	public enum GameModeTypes { TDM, CTP, FFA, SurvivalMMO, COOPSurvivalMMO }
	public enum BuildTargetTypes { AndroidGooglePlay }
	public enum GameTypes { ZombieOpsOnline }
	public enum ControllerTypes { KeyboardMouse, TouchOrUnityRemote }
	public enum pioCurrentRoomConnectionTypes { GuestLogin, SimpleLogin, SimplePasswordRecovery, SimpleRegisterLogin }

	/// <summary>
	/// Indexed by a mode's number, so (int)GameModeTypes.CTP, which is 1, shows "Capture The
	/// Point".
	/// </summary>
	public static string[] GameModeStringTypes = { "Team Deathmatch", "Capture The Point", "Free For All", "Survival MMO", "COOP Survival MMO" };

	/// <summary>
	/// Keyed by player id. PlayerJoined fills it, PlayerLeft removes entries, and joining a game
	/// room clears it.
	/// </summary>
	public static Dictionary<string, PlayerProfile> players = new Dictionary<string, PlayerProfile>();
	public static Dictionary<string, PlayerProfile> voicePlayers = new Dictionary<string, PlayerProfile>();
	public static Dictionary<string, PlayerProfile> extendedPlayerProfiles = new Dictionary<string, PlayerProfile>();

	public static BuildTargetTypes _currentBuildTarget = BuildTargetTypes.AndroidGooglePlay;
	public static GameTypes _currentGameType = GameTypes.ZombieOpsOnline;
	public static GameModeTypes currentGameMode = GameModeTypes.TDM;

	public static bool allowEffectParticles = true;
	public static bool allowedToSpawn = false;
	public static bool isEditorServer = false;
	public static bool isLoggedInAsGuest = false;
	public static bool joinedInfoRoom = false;
	public static bool joinedVoiceRoom = false;
	public static bool joinedroom = false;
	public static bool showProfiles = false;

	/// <summary>
	/// The report and vote methods take one off a counter each time Send finds a connection. Game
	/// and voice votes share kickVoteRequests and banVoteRequests.
	/// </summary>
	public static int kickRankRequired = 3;
	public static int banIPRankRequired = 4;
	public static int languageFlagRequests = 3;
	public static int hackingFlagRequests = 3;
	public static int kickVoteRequests = 3;
	public static int banVoteRequests = 3;
	/// <summary>
	/// Set from PlayerJoined when the id is your own, and reset to 1 by SceneSetup outside the team
	/// modes.
	/// </summary>
	public static int myTeamID = 1;
	public static int userPremiumBalance = 0;

	/// <summary>
	/// Taken from the login client, and replaced if the server sends YourPlayerID.
	/// </summary>
	public static string yourPlayerID = string.Empty;
	public static string gameServerClanID = string.Empty;
	public static string voiceServerCreator = string.Empty;
	public static string mapNameToDownload = string.Empty;

	public static float playerSeeDistance = 200f;
	/// <summary>
	/// Update counts this down only while spawning is not yet allowed.
	/// </summary>
	public static float spawnTimeLeft = 0f;
	const float respawnSeconds = 5f;

	public string pioGameID = string.Empty;
	public Client pioCurrentLoginClient;
	public pioCurrentRoomConnectionTypes currentConnectionType;
	/// <summary>
	/// One slot per NetRoomType constant (Game, Info, Voice); a null slot means no open connection
	/// of that type, which Send, Update and Report all check.
	/// </summary>
	public NetRoom[] netRooms = new NetRoom[3];

	// This is the free edition: ads and the coin shop show unless the player's record disables ads.
	public bool thisVersionIsPremium = false;
	public bool disableAds = false;
	public bool allowCoinBuying = true;
	public bool isServerCreator = false;
	public bool playerIsAlive = false;
	public bool showingFinalScoreboard = false;
	public RuntimePlatform currentBuildTarget = Application.platform;
	public string gameServerCreator = string.Empty;
	public string roomNameToJoin = string.Empty;
	public string currentRoomID = string.Empty;
	public float playerPrefabScale = 1f;

	// The game a friend plays, by its app code: the game's name as DBKeys names its code.
	public Dictionary<string, string> gameTypeStrings = new Dictionary<string, string>() {
		{ DBKeys.ZombieOpsOnlineApp, nameof(DBKeys.ZombieOpsOnlineApp).Replace("App", string.Empty) },
		{ DBKeys.FutureOpsOnlineApp, nameof(DBKeys.FutureOpsOnlineApp).Replace("App", string.Empty) },
		{ DBKeys.SoldierOpsOnlineApp, nameof(DBKeys.SoldierOpsOnlineApp).Replace("App", string.Empty) }
	};

	// Your own profile, once loaded, gives your clan and your ranks in it.
	static PlayerProfile yourProfile
	{
		// Until your profile is loaded, a blank PlayerProfile is returned, so the four clan
		// properties give its default values.
		get { return extendedPlayerProfiles.ContainsKey(yourPlayerID) ? extendedPlayerProfiles[yourPlayerID] : new PlayerProfile(); }
	}

	public static string yourClanID
	{
		get { return yourProfile.playerClanID; }
	}

	public static int yourClanRank
	{
		get { return yourProfile.playerClanRank; }
	}

	public static int yourClanGameServersRank
	{
		get { return yourProfile.playerClanGameServersRank; }
	}

	public static int yourClanVoiceServersRank
	{
		get { return yourProfile.playerClanVoiceServersRank; }
	}

	public bool canShowAds
	{
		// Ads show only when neither this edition is premium nor the player's record disabled
		// them.
		get { return !thisVersionIsPremium && !disableAds; }
	}

	public bool canShowIAP
	{
		get { return !thisVersionIsPremium; }
	}

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Example: after your death spawnTimeLeft is 5; at a deltaTime of 0.02 it reaches 0 after
		// 250 frames, spawning is allowed and the countdown stops.
		if (!allowedToSpawn && spawnTimeLeft > 0f)
		{
			spawnTimeLeft -= Time.deltaTime;
			allowedToSpawn = spawnTimeLeft <= 0f;
		}

		// Builder edits are flushed only in the builder scene and with a game room open.
		if (BuilderActions.instance != null && netRooms[NetRoomType.Game] != null)
		{
			SendMapObjectUpdates();
		}

		// Every queue is emptied each frame, oldest first. A message is taken off before it is
		// handled, so an exception drops only that one message and the rest wait for the next
		// frame.
		foreach (NetRoom netRoom in netRooms)
		{
			while (netRoom != null && netRoom.msgList.Count > 0)
			{
				Message m = netRoom.msgList[0];
				netRoom.msgList.RemoveAt(0);
				HandleMessage(netRoom, m);
			}
		}
	}

	/// <summary>
	/// Hands one server message on to the part of the game that handles it.
	/// </summary>
	void HandleMessage(NetRoom netRoom, Message m)
	{
		// Message types not listed here are ignored.
		switch (m.Type)
		{
			case NetKeys.GeneralPopUpMessage:
				MenuManager.instance.NewPopUp(m.GetString(0));
				break;
			case NetKeys.YourPlayerID:
				yourPlayerID = m.GetString(0);
				break;
			case NetKeys.SetPlayerSeeDistance:
				playerSeeDistance = m.GetFloat(0);
				break;
			case NetKeys.PlayerJoined:
				// Payload order: player id, name, clan id, clan tag, level, team, kills, deaths.
				PlayerJoined(m.GetString(0), m.GetString(1), m.GetString(2), m.GetString(3), m.GetInt(4), m.GetInt(5), m.GetInt(6), m.GetInt(7));
				break;
			case NetKeys.PlayerLeft:
				// Removing an id that is not in the table changes nothing, but the scoreboards are
				// still redrawn.
				players.Remove(m.GetString(0));
				UpdateScoreboards();
				break;
			case NetKeys.PlayerWasKilled:
				PlayerWasKilled(m.GetString(0), m.GetString(1));
				break;
			case NetKeys.GameEnded:
				playerIsAlive = false;
				allowedToSpawn = false;
				showingFinalScoreboard = true;
				// The final scoreboard screen is shown before the lists are redrawn, so
				// UpdateScoreboards sees that screen and fills them.
				MenuTargets.instance.FinalScoreboard();
				UpdateScoreboards();
				break;
			case NetKeys.UpdateFriend:
				FriendsManager.instance.UpdateFriendsListDelayed(1f);
				break;
			case NetKeys.UpdateFriendsList:
				FriendsManager.instance.UpdateFriendsList();
				break;
			case NetKeys.YourPremiumBalance:
				userPremiumBalance = m.GetInt(0);
				CustomizeManager.instance.UpdateBalanceDisplay();
				break;
			case NetKeys.BuyCharacter:
				// The server's answer to a purchase: the character is now owned.
				CharacterObjects.instance.characterObjectPrefabByID[m.GetLong(0)].isOwned = true;
				// The id is read again from the message for the customizer, after the catalogue
				// entry is marked.
				CharacterCustomizer.instance.SetCharacterOwned(m.GetLong(0));
				break;
			case NetKeys.SetIsEditorServer:
				isEditorServer = m.GetBool(0);
				break;
			case NetKeys.AddMapObject:
			case NetKeys.RemoveMapObject:
			case NetKeys.UpdateMapObjectPosition:
			case NetKeys.UpdateMapObjectRotation:
			case NetKeys.UpdateMapObjectName:
			case NetKeys.UpdateMapObjectIsLocked:
			case NetKeys.UpdateMapObjectColor:
			case NetKeys.SetMapObjectSubObjects:
			case NetKeys.SetMapObjectHasRoofAccess:
			case NetKeys.ClearMap:
				// In scenes without the builder these messages are dropped, not kept for later.
				if (BuilderActions.instance != null)
				{
					HandleBuilderMessage(m);
				}
				break;
			case NetKeys.ForceReDeploy:
				playerIsAlive = false;
				// Unlike a death, this skips the respawn wait: spawning is allowed at once and the
				// Deploy screen opens.
				allowedToSpawn = true;
				spawnTimeLeft = 0f;
				showingFinalScoreboard = false;
				GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
				break;
		}
	}

	/// <summary>
	/// The builder server's changes to the map, each payload in the order of its receiver's
	/// parameters.
	/// </summary>
	void HandleBuilderMessage(Message m)
	{
		BuilderActions builder = BuilderActions.instance;
		switch (m.Type)
		{
			case NetKeys.AddMapObject:
				// The twelve payload values go to AddMapObject in order.
				builder.AddMapObject(m.GetLong(0), m.GetString(1), m.GetInt(2), m.GetBool(3), m.GetInt(4), m.GetBool(5), m.GetFloat(6), m.GetFloat(7), m.GetFloat(8), m.GetFloat(9), m.GetFloat(10), m.GetString(11));
				// Floors are set only if the add produced an object under that id; the floor count
				// is payload value 4.
				if (builder.mapObjects.ContainsKey(m.GetLong(0)))
				{
					builder.UpdateFloorLevels(m.GetLong(0), m.GetInt(4));
				}
				break;
			case NetKeys.RemoveMapObject:
				// Removal and clearing go through BuilderManager, which deletes the scene objects
				// as well.
				BuilderManager.instance.DeleteSpecificMapObject(m.GetLong(0));
				break;
			case NetKeys.UpdateMapObjectPosition:
				builder.UpdateMapObjectPosition(m.GetLong(0), m.GetFloat(1), m.GetFloat(2), m.GetFloat(3));
				break;
			case NetKeys.UpdateMapObjectRotation:
				builder.UpdateMapObjectRotation(m.GetLong(0), m.GetFloat(1), m.GetFloat(2), m.GetFloat(3));
				break;
			case NetKeys.UpdateMapObjectName:
				builder.UpdateMapObjectName(m.GetLong(0), m.GetString(1));
				break;
			case NetKeys.UpdateMapObjectIsLocked:
				builder.UpdateMapObjectIsLocked(m.GetLong(0), m.GetBool(1));
				break;
			case NetKeys.UpdateMapObjectColor:
				builder.UpdateMapObjectColor(m.GetLong(0), m.GetString(1));
				break;
			case NetKeys.SetMapObjectSubObjects:
				builder.UpdateFloorLevels(m.GetLong(0), m.GetInt(1));
				break;
			case NetKeys.SetMapObjectHasRoofAccess:
				builder.SetHasRoofAccess(m.GetLong(0), m.GetBool(1));
				break;
			case NetKeys.ClearMap:
				BuilderManager.instance.ClearMap();
				break;
		}
	}

	/// <summary>
	/// Sends each change the edit window flagged once, then clears its flag.
	/// </summary>
	void SendMapObjectUpdates()
	{
		// Each flag is cleared before its request is sent and the current transform values are
		// read then, so several moves within one frame send one update with the latest position.
		foreach (MapObject mapObject in BuilderActions.instance.mapObjects.Values)
		{
			if (mapObject.sendUpdatePosition)
			{
				mapObject.sendUpdatePosition = false;
				Vector3 p = mapObject.moTransform.position;
				// Position and rotation are world values, the rotation as Euler angles in degrees.
				Send(NetRoomType.Game, NetKeys.RequestUpdateMapObjectPosition, mapObject.objectID, p.x, p.y, p.z);
			}
			if (mapObject.sendUpdateRotation)
			{
				mapObject.sendUpdateRotation = false;
				Vector3 r = mapObject.moTransform.eulerAngles;
				Send(NetRoomType.Game, NetKeys.RequestUpdateMapObjectRotation, mapObject.objectID, r.x, r.y, r.z);
			}
			if (mapObject.sendUpdateName)
			{
				mapObject.sendUpdateName = false;
				Send(NetRoomType.Game, NetKeys.RequestUpdateMapObjectName, mapObject.objectID, mapObject.objectName);
			}
		}
	}

	void PlayerJoined(string playerID, string playerName, string clanID, string clanTag, int level, int teamID, int kills, int deaths)
	{
		PlayerProfile player = new PlayerProfile();
		player.playerID = playerID;
		player.playerName = playerName;
		// Ids that start with "Guest" mark guest players.
		player.playerIsAGuest = playerID.StartsWith("Guest");
		player.playerClanID = clanID;
		player.playerClanTag = clanTag;
		player.level = level;
		player.teamID = teamID;
		player.kills = kills;
		player.deaths = deaths;
		player.isInThisGame = true;
		// The indexer replaces an entry with the same id instead of throwing, so a repeated join
		// resets that player's row.
		players[playerID] = player;
		if (playerID == yourPlayerID)
		{
			myTeamID = teamID;
		}
		UpdateScoreboards();
	}

	void PlayerWasKilled(string killedPlayerID, string killerPlayerID)
	{
		if (players.ContainsKey(killedPlayerID))
		{
			// Ids not in the table are skipped. When a player kills himself, killer and killed are
			// the same id: he gets a death but no kill.
			players[killedPlayerID].deaths++;
		}
		if (players.ContainsKey(killerPlayerID) && killerPlayerID != killedPlayerID)
		{
			players[killerPlayerID].kills++;
		}
		if (killedPlayerID == yourPlayerID)
		{
			playerIsAlive = false;
			allowedToSpawn = false;
			// Your own death starts the respawn wait that Update counts down.
			spawnTimeLeft = respawnSeconds;
		}
		UpdateScoreboards();
	}

	// The scoreboards are redrawn while they show.
	void UpdateScoreboards()
	{
		// Redrawn only while the Deploy or final scoreboard screen shows; otherwise the lists are
		// left as they are.
		if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.Deploy || GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.FinalScoreboard)
		{
			ScoreboardManager.instance.SetCurrentScoreboards();
		}
	}

	/// <summary>
	/// Keeps the connection as the room of that type; its messages wait in msgList for Update.
	/// </summary>
	NetRoom SetNetRoom(int netRoomType, Connection connection)
	{
		NetRoom netRoom = new NetRoom();
		netRoom.connection = connection;
		netRoom.netRoomType = netRoomType;
		// The connection callbacks only queue messages or clear the slot; the game reacts to
		// messages in Update.
		connection.OnMessage += delegate(object sender, Message m) {
			netRoom.msgList.Add(m);
		};
		connection.OnDisconnect += delegate(object sender, string reason) {
			RoomLeft(netRoom);
		};
		netRooms[netRoomType] = netRoom;
		return netRoom;
	}

	void RoomLeft(NetRoom netRoom)
	{
		// A room that has already been replaced by a newer connection of the same type leaves the
		// newer slot alone.
		if (netRooms[netRoom.netRoomType] != netRoom)
		{
			return;
		}
		netRooms[netRoom.netRoomType] = null;
		if (netRoom.netRoomType == NetRoomType.Game)
		{
			joinedroom = false;
			currentRoomID = string.Empty;
			// Leaving a game sets the friend status back to online, not in a game.
			FriendsManager.instance.SetFriendStatus(true, false, DBKeys.FriendStatusOnline);
		}
		else if (netRoom.netRoomType == NetRoomType.Voice)
		{
			joinedVoiceRoom = false;
		}
		else
		{
			// Any other type is the Info room.
			joinedInfoRoom = false;
		}
	}

	/// <summary>
	/// Sends on the connection of that room type; with none open it only logs.
	/// </summary>
	bool Send(int netRoomType, string messageType, params object[] parameters)
	{
		// With no connection, nothing is sent and false is returned, so callers such as the report
		// methods do not use up a request.
		if (netRooms[netRoomType] == null || netRooms[netRoomType].connection == null)
		{
			Debug.Log("No connection to send " + messageType + " on, room type " + netRoomType);
			return false;
		}
		netRooms[netRoomType].connection.Send(messageType, parameters);
		return true;
	}

	public static string GetCurrentGameDBKey()
	{
		// Always the app key of this game.
		return DBKeys.ZombieOpsOnlineApp;
	}

	//Sign-in----------------------------------------------

	/// <summary>
	/// Draws the first screen, reads back what a login with save ticked kept, shows it, and with
	/// auto-login logs in once every other Start (the map catalogue's too) has run.
	/// </summary>
	IEnumerator Start()
	{
		GameManagerMenu menu = GameManagerMenu.thisInstance;
		menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoginScreen;
		menu.saveUserName = PlayerPrefsX.GetBool("SaveUserName");
		menu.autoLogin = PlayerPrefsX.GetBool("AutoLogin");
		menu.usernameInputField = PlayerPrefs.GetString("UserName", string.Empty);
		menu.passwordInputField = PlayerPrefs.GetString("Password", string.Empty);
		LoginManager.instance.UpdateUserInfo();

		// Waiting one frame lets every other Start run before the auto-login.
		yield return null;
		// Auto-login needs only a saved username; the saved password may be empty.
		if (menu.autoLogin && menu.usernameInputField != string.Empty)
		{
			StartLoginConnection(pioCurrentRoomConnectionTypes.SimpleLogin);
		}
	}

	public void StartLoginConnection(pioCurrentRoomConnectionTypes connectionType)
	{
		GameManagerMenu menu = GameManagerMenu.thisInstance;
		// Kept so that LoginConnected can tell a guest login from the others.
		currentConnectionType = connectionType;
		menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoginProcessingScreen;
		AccountProcessingManager.instance.UpdateProcessingLabel("Connecting");

		switch (connectionType)
		{
			case pioCurrentRoomConnectionTypes.GuestLogin:
				PlayerIO.ConnectAsGuest(pioGameID, LoginConnected, LoginFailed);
				break;
			case pioCurrentRoomConnectionTypes.SimpleLogin:
				PlayerIO.Connect(pioGameID, menu.usernameInputField, menu.passwordInputField, LoginConnected, LoginFailed);
				break;
			case pioCurrentRoomConnectionTypes.SimpleRegisterLogin:
				PlayerIO.Register(pioGameID, menu.usernameInputField, menu.passwordInputField, menu.emailInputField, LoginConnected, LoginFailed);
				break;
			case pioCurrentRoomConnectionTypes.SimplePasswordRecovery:
				// Password recovery opens no session; on success the login screen comes back with
				// a notice.
				PlayerIO.RecoverPassword(pioGameID, menu.usernameInputField, delegate() {
					menu.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoginScreen;
					MenuManager.instance.NewPopUp("A password recovery e-mail is on its way.");
				}, LoginFailed);
				break;
		}
	}

	void LoginFailed(PlayerIOError error)
	{
		// Also the failure callback of the player record load and the Info room join, so each of
		// these steps falls back to the login screen.
		Debug.Log("Login failed: " + error);
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoginScreen;
		MenuManager.instance.NewPopUp(error.Message);
	}

	void LoginConnected(Client client)
	{
		GameManagerMenu menu = GameManagerMenu.thisInstance;
		pioCurrentLoginClient = client;
		yourPlayerID = client.ConnectUserId;
		isLoggedInAsGuest = currentConnectionType == pioCurrentRoomConnectionTypes.GuestLogin;

		// Guest logins leave the saved preferences untouched.
		if (!isLoggedInAsGuest)
		{
			PlayerPrefsX.SetBool("SaveUserName", menu.saveUserName);
			PlayerPrefsX.SetBool("AutoLogin", menu.autoLogin);
			// The username is kept only if saving was ticked and the password only if auto-login
			// was. Example: save ticked and auto-login not gives the name kept and an empty
			// password stored.
			PlayerPrefs.SetString("UserName", menu.saveUserName ? menu.usernameInputField : string.Empty);
			PlayerPrefs.SetString("Password", menu.autoLogin ? menu.passwordInputField : string.Empty);
		}

		AccountProcessingManager.instance.UpdateProcessingLabel("Loading Player");
		// The player's record is keyed by player id and is created if it is missing; loading it
		// leads to PlayerObjectLoaded.
		client.BigDB.LoadOrCreate("PlayerObjects", yourPlayerID, PlayerObjectLoaded, LoginFailed);
	}

	/// <summary>
	/// The player's own record gives the balance, the ad and shop settings and the saved character.
	/// </summary>
	void PlayerObjectLoaded(DatabaseObject playerObject)
	{
		// Missing fields default to a balance of 0, ads enabled and coin buying allowed.
		userPremiumBalance = playerObject.GetInt(DBKeys.PlayerPremiumBalance, 0);
		disableAds = playerObject.GetBool(DBKeys.PlayerDisableAds, false);
		allowCoinBuying = playerObject.GetBool(DBKeys.PlayerAllowBuyingPremium, true);
		if (playerObject.Contains("CurrentCharacter"))
		{
			// Current and saved values are set together, so the customizer starts with no unsaved
			// change.
			CharacterCustomizer.instance.currentCharacterID = CharacterCustomizer.instance.savedCharacterID = playerObject.GetLong("CurrentCharacter");
		}
		if (playerObject.Contains("CurrentColor"))
		{
			CharacterCustomizer.instance.currentColor = CharacterCustomizer.instance.savedColor = ColorUtils.HexToColor(playerObject.GetString("CurrentColor"));
		}

		AccountProcessingManager.instance.UpdateProcessingLabel("Joining");
		// The fixed room id means the first player creates the Info room and later players join
		// it; it is not listed (visible false).
		pioCurrentLoginClient.Multiplayer.CreateJoinRoom("Info", "Info", false, null, null, InfoRoomJoined, LoginFailed);
	}

	void InfoRoomJoined(Connection connection)
	{
		SetNetRoom(NetRoomType.Info, connection);
		joinedInfoRoom = true;
		FriendsManager.instance.SetFriendStatus(true, false, DBKeys.FriendStatusOnline);
		// Your profile is requested through NetDataManager, not as a room message.
		RequestExtendedPlayerProfile(yourPlayerID);
		if (isLoggedInAsGuest)
		{
			MenuManager.instance.CheckForGuest2();
		}
		// The server list is shown only once the Info room is joined.
		MenuTargets.instance.ServerList();
	}

	//Rooms------------------------------------------------

	public void ListRooms()
	{
		ListRoomsOfType("Game", true);
	}

	public void ListEditorRooms()
	{
		ListRoomsOfType("Editor", true);
	}

	public void ListVoiceRooms()
	{
		ListRoomsOfType("Voice", false);
	}

	void ListRoomsOfType(string roomType, bool updateServerList)
	{
		pioCurrentLoginClient.Multiplayer.ListRooms(roomType, null, 0, 0, delegate(RoomInfo[] rooms) {
			GameManagerMenu.thisInstance.roomInfoList = rooms;
			// Voice rooms are stored in roomInfoList too, but they do not refresh the game server
			// list.
			if (updateServerList)
			{
				ServerManager.instance.UpdateGameServerList();
			}
		}, delegate(PlayerIOError error) {
			Debug.Log("ListRooms " + roomType + " failed: " + error);
		});
	}

	// AssetBundleSceneLoader sends these once the map's scene has loaded.
	void SceneLoaded()
	{
		JoinGameRoom("Game");
	}

	void EditorLoaded()
	{
		JoinGameRoom("Editor");
	}

	/// <summary>
	/// Joins the room picked from a list, or else creates one of that type with the room data
	/// that server creation put together.
	/// </summary>
	void JoinGameRoom(string roomType)
	{
		Dictionary<string, string> roomData = GameManagerMenu.thisInstance.roomDataToSend;
		// A room picked from a list is joined; otherwise a new room is created from the server
		// creation data.
		if (roomNameToJoin != string.Empty)
		{
			string roomID = roomNameToJoin;
			// Cleared at once, so the next scene load creates a room unless another one is picked.
			roomNameToJoin = string.Empty;
			isServerCreator = false;
			foreach (RoomInfo roomInfo in GameManagerMenu.thisInstance.roomInfoList ?? new RoomInfo[0])
			{
				// The room data come from the last listing; a room missing from it keeps the
				// server creation data.
				if (roomInfo.Id == roomID)
				{
					roomData = roomInfo.RoomData;
				}
			}
			gameServerCreator = roomData.ContainsKey("ServerCreator") ? roomData["ServerCreator"] : string.Empty;
			pioCurrentLoginClient.Multiplayer.JoinRoom(roomID, null, delegate(Connection connection) {
				GameRoomJoined(connection, roomData);
			}, RoomJoinFailed);
		}
		else
		{
			isServerCreator = true;
			gameServerCreator = yourPlayerID;
			// A null id lets the server name the room; visible true puts it in room lists.
			pioCurrentLoginClient.Multiplayer.CreateJoinRoom(null, roomType, true, roomData, null, delegate(Connection connection) {
				GameRoomJoined(connection, roomData);
			}, RoomJoinFailed);
		}
	}

	void RoomJoinFailed(PlayerIOError error)
	{
		Debug.Log("Joining the room failed: " + error);
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerList;
		MenuManager.instance.NewPopUp(error.Message);
	}

	void GameRoomJoined(Connection connection, Dictionary<string, string> roomData)
	{
		SetNetRoom(NetRoomType.Game, connection);
		joinedroom = true;
		currentRoomID = connection.RoomId;
		// The room counts as a clan's only when BelongsToCreatorsClan is exactly "True".
		gameServerClanID = roomData.ContainsKey("BelongsToCreatorsClan") && roomData["BelongsToCreatorsClan"] == "True" ? roomData["BelongsToClanID"] : string.Empty;
		// The table is cleared after the connection is stored; queued PlayerJoined messages are
		// handled only in the next Update, so they rebuild it.
		players.Clear();
		FriendsManager.instance.SetFriendStatus(true, true, DBKeys.FriendStatusInGame);

		if (ScenePackageManager.thisInstance != null)
		{
			ScenePackageManager.thisInstance.PackageInitializer();
		}
		else
		{
			SceneSetup();
		}

		long customMapID = 0;
		// A custom map id that does not parse stays 0: "abc" gives 0, and the Deploy screen opens
		// directly.
		if (roomData.ContainsKey("C"))
		{
			long.TryParse(roomData["C"], out customMapID);
		}
		if (customMapID != 0 && InGameCustomMapLoader.instance != null)
		{
			// The loader shows the Deploy screen once the map's objects are in.
			InGameCustomMapLoader.instance.InGameLoadMap(customMapID);
		}
		else
		{
			PlayManager.instance.customMapID = 0;
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
		}
	}

	/// <summary>
	/// A new room: nobody spawned yet, the first deploy after the respawn wait.
	/// </summary>
	public void SceneSetup()
	{
		playerIsAlive = false;
		showingFinalScoreboard = false;
		allowedToSpawn = false;
		spawnTimeLeft = respawnSeconds;
		// Outside the two team modes every player is on team 1.
		if (currentGameMode != GameModeTypes.TDM && currentGameMode != GameModeTypes.CTP)
		{
			myTeamID = 1;
		}
	}

	public void deActivateMenu()
	{
		if (GameManagerMenu.thisInstance.displayScreenType != GameManagerMenu.DisplayScreenTypes.None)
		{
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.None;
		}
	}

	public void ShowInterstitialPeriodicAd()
	{
		if (canShowAds)
		{
			// Shown only when canShowAds allows ads.
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}

	//Requests in a room-----------------------------------

	public void SwitchPlayerTeam()
	{
		Send(NetRoomType.Game, NetKeys.SwitchPlayerTeam);
	}

	void SetVehicleType(VehicleManager.VehicleTypes vehicleType)
	{
		Send(NetRoomType.Game, NetKeys.SetVehicleType, (int)vehicleType);
	}

	public void SetCharacterModel(long characterID, Color color)
	{
		Send(NetRoomType.Game, NetKeys.SetCharacterModel, characterID, ColorUtils.ColorToHex(color));
	}

	// A report goes to the room in which the reported player is.
	int ReportRoomType(string playerID)
	{
		// A player in this game's table is reported in the game room; any other player goes
		// through the voice room.
		return players.ContainsKey(playerID) ? NetRoomType.Game : NetRoomType.Voice;
	}

	public void ReportLanguage(string playerID)
	{
		if (Send(ReportRoomType(playerID), NetKeys.ReportLanguage, playerID))
		{
			languageFlagRequests--;
		}
	}

	public void ReportHacking(string playerID)
	{
		if (Send(ReportRoomType(playerID), NetKeys.ReportHacking, playerID))
		{
			hackingFlagRequests--;
		}
	}

	public void VoteServerKick(string playerID)
	{
		if (Send(NetRoomType.Game, NetKeys.VoteServerKick, playerID))
		{
			kickVoteRequests--;
		}
	}

	public void VoteServerIPBan(string playerID)
	{
		if (Send(NetRoomType.Game, NetKeys.VoteServerIPBan, playerID))
		{
			banVoteRequests--;
		}
	}

	public void VoteVoiceServerKick(string playerID)
	{
		// Voice votes use the same counters as game votes.
		if (Send(NetRoomType.Voice, NetKeys.VoteServerKick, playerID))
		{
			kickVoteRequests--;
		}
	}

	public void VoteVoiceServerIPBan(string playerID)
	{
		if (Send(NetRoomType.Voice, NetKeys.VoteServerIPBan, playerID))
		{
			banVoteRequests--;
		}
	}

	public void AdminServerKick(string playerID)
	{
		Send(NetRoomType.Game, NetKeys.AdminServerKick, playerID);
	}

	public void AdminServerIPBan(string playerID)
	{
		Send(NetRoomType.Game, NetKeys.AdminServerIPBan, playerID);
	}

	public void AdminVoiceServerKick(string playerID)
	{
		Send(NetRoomType.Voice, NetKeys.AdminServerKick, playerID);
	}

	public void AdminVoiceServerIPBan(string playerID)
	{
		Send(NetRoomType.Voice, NetKeys.AdminServerIPBan, playerID);
	}

	//Map builder requests---------------------------------

	public void LoadMap(long mapID)
	{
		Send(NetRoomType.Game, NetKeys.LoadMap, mapID);
	}

	public void SetMap(long mapID)
	{
		Send(NetRoomType.Game, NetKeys.SetMap, mapID);
	}

	public void SaveMap(long mapID, string mapName, GameModeTypes gameMode, int builderVersion, bool isPublic)
	{
		// The mode goes as its number, for example FFA as 2.
		Send(NetRoomType.Game, NetKeys.SaveMap, mapID, mapName, (int)gameMode, builderVersion, isPublic);
	}

	public void SaveMapScreenShot(long mapID, byte[] small, byte[] large)
	{
		// Both screenshots go as byte arrays in one message.
		Send(NetRoomType.Game, NetKeys.SaveMapScreenShot, mapID, small, large);
	}

	public void RequestDeleteCurrentMap()
	{
		Send(NetRoomType.Game, NetKeys.RequestDeleteCurrentMap);
	}

	public void RequestRemoveMapObject(long objectID)
	{
		Send(NetRoomType.Game, NetKeys.RequestRemoveMapObject, objectID);
	}

	public void RequestSetMapObjectSubObjects(long objectID, int floorLevels)
	{
		Send(NetRoomType.Game, NetKeys.RequestSetMapObjectSubObjects, objectID, floorLevels);
	}

	public void RequestAddMapObjectDetailed(int prefabTypeID, string objectName, bool isLocked, int floorLevels, bool hasRoofAccess, float posX, float posY, float posZ, float rotX, float rotY, string color1Hex)
	{
		// The colour goes as an "RRGGBB" string, the format ColorUtils.ColorToHex gives.
		Send(NetRoomType.Game, NetKeys.RequestAddMapObjectDetailed, prefabTypeID, objectName, isLocked, floorLevels, hasRoofAccess, posX, posY, posZ, rotX, rotY, color1Hex);
	}

	//Info room requests: friends, favourites, clans, profiles and the shop

	public void AddFriend(string userID)
	{
		Send(NetRoomType.Info, NetKeys.AddFriend, userID);
	}

	public void DeleteFriend(long objectID)
	{
		Send(NetRoomType.Info, NetKeys.DeleteFriend, objectID);
	}

	public void AddMapFavorite(long mapID)
	{
		Send(NetRoomType.Info, NetKeys.AddMapFavorite, mapID);
	}

	public void DeleteMapFavorite(long objectID)
	{
		Send(NetRoomType.Info, NetKeys.DeleteMapFavorite, objectID);
	}

	public void RequestExtendedPlayerProfile(string playerID)
	{
		// Profiles are fetched by NetDataManager and do not need an open room.
		NetDataManager.instance.GetPlayerProfile(playerID);
	}

	public void RequestClanProfile(string clanID)
	{
		Send(NetRoomType.Info, NetKeys.RequestClanProfile, clanID);
	}

	public void RequestClanMembersListOnline(string clanID)
	{
		Send(NetRoomType.Info, NetKeys.RequestClanMembersListOnline, clanID);
	}

	public void InviteToClan(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.InviteToClan, playerID);
	}

	public void KickFromClan(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.KickFromClan, playerID);
	}

	public void ClanPromote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanPromote, playerID);
	}

	public void ClanDemote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanDemote, playerID);
	}

	public void ClanGameServersPromote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanGameServersPromote, playerID);
	}

	public void ClanGameServersDemote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanGameServersDemote, playerID);
	}

	public void ClanVoiceServersPromote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanVoiceServersPromote, playerID);
	}

	public void ClanVoiceServersDemote(string playerID)
	{
		Send(NetRoomType.Info, NetKeys.ClanVoiceServersDemote, playerID);
	}

	public void SaveCharacterModel(long characterID, Color color)
	{
		// This saves the character in the player's record through the Info room, while
		// SetCharacterModel changes it in the current game room; both send the colour without
		// alpha.
		Send(NetRoomType.Info, NetKeys.SaveCharacterModel, characterID, ColorUtils.ColorToHex(color));
	}

	public void BuyCharacter(long characterID)
	{
		// Ownership changes only when the server answers with BuyCharacter, which HandleMessage
		// applies.
		Send(NetRoomType.Info, NetKeys.BuyCharacter, characterID);
	}

	public void BuyPremiumCurrency(long typeID, string productID, string receipt)
	{
		Send(NetRoomType.Info, NetKeys.BuyPremiumCurrency, typeID, productID, receipt);
	}
}

/*
 * Drives the menu through host commands to check the server browser, room creation and joining,
 * the custom map tabs and favourites, and play inside a room. Rooms are seeded with
 * Backend.AddRoom and map records with Put into BigDB tables, and each index a list queries is
 * defined before that list is opened. Screens are reached by calling menu methods by name. Server
 * messages are injected with server commands, and outgoing messages show up as sent: lines in the
 * text Run returns. Assertions read the row components that each list keeps in listButtons under a
 * long key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using Xunit;
using S = GameManagerMenu.DisplayScreenTypes;

// Server lists, creating and joining rooms, custom maps, playing in a room.
public class ServerTests : HostTest
{
	// A room with the data that server creation gives it.
	static void Room(string id, int players, string mapID, string mapName, int mode, int max, int version, long customMapID = 0, string type = "Game")
	{
		// GameMode holds the mode number as text. C holds the custom map id, 0 for a built-in map.
		// MapVersionNumber sets a row's availability, as the full-or-outdated test shows.
		Backend.AddRoom(id, type, new Dictionary<string, string> {
			{ "MapID", mapID }, { "MapName", mapName }, { "GameMode", mode.ToString() }, { "ServerName", id }, { "ServerCreator", "" },
			{ "MaxPlayers", max.ToString() }, { "MapVersionNumber", version.ToString() }, { "C", customMapID.ToString() } }, players);
	}

	static void Streets()
	{
		// Builds an empty Team Deathmatch room, mode 0, on map 15; the tests that call this reach
		// it as row 1.
		Room("r1", 0, "15", "The Streets", 0, 16, 108);
	}

	static ButtonPropertiesServers Row(ListBase list, long id)
	{
		// Server rows use small numbers as keys, while map rows use the map id, so
		// Row(MapList.instance, 102) is the Docks Remix row.
		return list.listButtons[id].GetComponent<ButtonPropertiesServers>();
	}

	static string[] Rows(ListBase list, Func<ButtonPropertiesServers, string> text)
	{
		// Rows come out in the order listButtons enumerates its keys, so the whole-array
		// assertions also pin that order.
		return list.listButtons.Keys.Select(id => text(Row(list, id))).ToArray();
	}

	// Each server row as name | mode | map | players, and its availability unless joinable.
	static string[] ServerRows()
	{
		// The mode text keeps its colour markup, as in [ff4d4d]Team Deathmatch[-].
		return Rows(GameServerList.instance, p => p.serverName.text + " | " + p.gameMode.text + " | " + p.mapName.text + " | " + p.playerCount.text
			+ (p.serverAvailability.gameObject.activeSelf ? " | " + p.serverAvailability.text : ""));
	}

	static string[] MapRows()
	{
		// Map rows reuse the server row component, with serverName holding the creator; it shows
		// as bob where the record holds simplebob.
		return Rows(MapList.instance, p => p.mapName.text + " by " + p.serverName.text);
	}

	static string[] Board(ScoreboardListBase list)
	{
		// Keys are sorted before reading, so each array reads top to bottom. Each entry is the
		// player's label followed by their kill count.
		return list.listButtons.OrderBy(b => b.Key).Select(b => b.Value.GetComponent<ButtonPropertiesScoreboard>()).Select(p => p.label.text + " " + p.killsLabel.text).ToArray();
	}

	// A click on a row's button: the engine sends it OnClick.
	static string Click(GameObject button)
	{
		button.SendMessage("OnClick");
		// Only the output of this run step is returned, and the favourite test finds its sent:
		// lines in it.
		return Run("run 0.1");
	}

	static string JoinRow(long row, bool login = true)
	{
		// Passing login false skips InitialPlayButton for callers that have already opened the
		// server list.
		if (login) Run("call LoginManager.InitialPlayButton");
		return Click(Row(GameServerList.instance, row).buttonServerSelect.gameObject);
	}

	static ButtonPropertiesServers Loading
	{
		// The loading screen keeps its own row component for the chosen map. It holds the map name
		// and a loading text that ends in a percentage.
		get { return LoadingManager.instance.selectedMapProperties; }
	}

	// A map's fields, then the given extra field/value pairs.
	static object[] MapInfo(long id, string name, string creator, int plays, int created, int updated, bool isPublic = true, int version = 108, params object[] extra)
	{
		// T is plays divided by 10 with the fraction cut, so map 102 with 80 plays shows 8
		// favourites. D falls on the 1st of the created month and E on the 15th of the updated
		// month, and E is the value the list shows in its ping label.
		return new object[] { "I", id, "N", name, "U", creator, "V", version, "M", 0, "P", isPublic, "C", plays, "T", plays / 10,
			"D", new DateTime(2026, created, 1, 0, 0, 0, DateTimeKind.Utc), "E", new DateTime(2026, updated, 15, 0, 0, 0, DateTimeKind.Utc) }.Concat(extra).ToArray();
	}

	// Bob's and Ann's custom maps: private, unnamed, too new for this builder, a name taken twice; Ann's is Bob's favourite.
	static void Maps()
	{
		// Logging in as bob lets the My Maps and Favourites tabs match simplebob against U and O.
		LoginAs("bob", "pw");
		Put("MapsCInfo", "101", MapInfo(101, "Castle", "simplebob", 50, 1, 6));
		Put("MapsCInfo", "102", MapInfo(102, "Docks Remix", "simpleann", 80, 2, 2));
		Put("MapsCInfo", "103", MapInfo(103, "Hidden", "simplebob", 99, 2, 2, false));
		Put("MapsCInfo", "104", MapInfo(104, "New Map", "simpleann", 70, 3, 3));
		Put("MapsCInfo", "105", MapInfo(105, "Future", "simpleann", 60, 4, 4, true, 999));
		Put("MapsCInfo", "106", MapInfo(106, "Castle", "simpleann", 10, 5, 5));
		Put("MapsCFavs", "f1", MapInfo(102, "Docks Remix", "simpleann", 80, 2, 2, true, 108, "O", "simplebob", "F", 501L));
		// Indexes are defined after the rows. The C, D and E indexes lead with P and sort their
		// field descending, which gives the Top, Created and Updated tabs their order; U and O
		// serve the My Maps and Favourites tabs.
		foreach (string f in new[] { "C", "D", "E" }) Backend.DefineIndex("MapsCInfo", f + "Index", "P", "-" + f);
		Backend.DefineIndex("MapsCInfo", "UIndex", "U");
		Backend.DefineIndex("MapsCFavs", "OIndex", "O");
	}

	// Joins room c1 playing custom map 101 "Castle" with three objects (the second of two floors); 102 "Docks Remix" is another.
	static void JoinCustomMapRoom()
	{
		// The room plays map 19, the custom shell in the catalogue, and its C of 101 names the
		// MapsC record whose objects get loaded.
		Room("c1", 1, "19", "Castle", 0, 16, 109, 101);
		Run("call LoginManager.InitialPlayButton");
		DatabaseArray objects = new DatabaseArray();
		// The three objects sit 4 units apart on X. S is 2 only for the object with I 2, and the
		// loading test finds two sub-objects on mapObjects[2].
		foreach (int t in new[] { 1, 2, 4 })
		{
			objects.Add(new DatabaseObject().Set("I", (long)t).Set("T", t).Set("N", "Object " + t).Set("L", false).Set("S", t == 2 ? 2 : 1).Set("X", 4f * t).Set("Y", 0f).Set("Z", 2f).Set("U", 0f).Set("V", 90f).Set("F", "336699"));
		}
		Put("MapsC", "101", MapInfo(101, "Castle", "simplebob", 50, 1, 6, true, 108, "O", objects));
		Put("MapsC", "102", MapInfo(102, "Docks Remix", "simpleann", 80, 2, 2, true, 108, "O", new DatabaseArray()));
		Backend.DefineIndex("MapsC", "CIndex", "-C");
		// Row 1 is c1, the only room here. InitialPlayButton already ran above, so the join skips
		// it.
		JoinRow(1, false);
	}

	static byte[] Jpeg(int width, int height)
	{
		// The screenshot test tells the small and large images apart only by width.
		return new Texture2D(width, height, TextureFormat.RGB24, false).EncodeToJPG(75);
	}

	[Fact]
	public void ServerAndBuilderListsHaveARowPerRoomOfTheirType()
	{
		Streets();
		Room("r2", 2, "17", "Zombie Mountains", 3, 40, 114);
		Room("e1", 1, "18", "Map Builder", 0, 4, 110, type: "Editor");
		Run("call LoginManager.InitialPlayButton");
		// The Editor room e1 is left out of the game list, so it has two rows.
		Assert.Equal(new[] { "r1 | [ff4d4d]Team Deathmatch[-] | The Streets | 0 / 16", "r2 | [66cc33]Survival MMO[-] | Zombie Mountains | 2 / 40" }, ServerRows());

		Room("r3", 1, "20", "Paradise City", 2, 40, 102);
		Run("call ServerManager.RefreshList");
		// Refreshing adds the new room r3 as the third row.
		Assert.Equal("r3 | [ff9933]Free For All[-] | Paradise City | 1 / 40", ServerRows()[2]);

		Run("call MenuTargets.BuilderServerList");
		// The builder list holds only the room of type Editor.
		Assert.Equal(new[] { "e1 | [ff4d4d]Team Deathmatch[-] | Map Builder | 1 / 4" }, ServerRows());
	}

	[Fact]
	public void AFullOrOutdatedRoomCanNotBeJoined()
	{
		Room("full", 4, "14", "Zombie Manor", 4, 4, 105);
		Room("crowded", 45, "17", "Zombie Mountains", 3, 99, 114);
		Room("newer", 1, "13", "Hill Valley", 1, 32, 112);
		Room("older", 1, "13", "Hill Valley", 1, 32, 110);
		Room("unknown", 1, "99", "Nowhere", 0, 8, 100);
		Run("call LoginManager.InitialPlayButton");
		// Five rooms give only four rows, and each row ends in an availability label. Because none
		// is joinable, clicking row 1 leaves the player on the server list and outside any room.
		Assert.Equal(new[] { "Full", "Full", "Update Required", "Unavailable" }, ServerRows().Select(r => r.Split(" | ").Last()));

		JoinRow(1, false);
		Assert.Equal(S.ServerList, Screen);
		Assert.False(GameManager.joinedroom);
	}

	[Fact]
	public void CreateServerMakesARoomWithTheMapAndModeThenDeploys()
	{
		Run("call LoginManager.InitialPlayButton", "call MenuTargets.ServerCreatorMaps", "call ButtonMapSelect@15.OnClick");
		Run("call ServerCreatorManager.DecreaseAndUpdateMaxPlayers");
		Assert.Equal("8", ServerCreatorManager.instance.maxPlayersValueLabel.text);
		// Another map's list starts at its first entry.
		Run("call ServerCreatorManager.GoBack", "call ButtonMapSelect@13.OnClick", "call ServerCreatorManager.IncreaseAndUpdateMaxPlayers");
		Assert.Equal("8", ServerCreatorManager.instance.maxPlayersValueLabel.text);

		// Creating moves to the Deploy screen and marks this client as the server creator.
		Run("set ServerCreatorManager.servernameField Mine", "call ServerCreatorManager.CreateServer");
		Assert.Equal(S.Deploy, Screen);
		Assert.Equal("Hill Valley", Loading.mapName.text);
		Assert.EndsWith("%", Loading.serverName.text);
		Assert.True(GameManager.instance.isServerCreator);
		Run("call MenuTargets.ServerList");
		// The new room lists the creator as its single player and the chosen maximum of 8.
		Assert.Equal(new[] { "Mine | [4da6ff]Capture The Point[-] | Hill Valley | 1 / 8" }, ServerRows());
		Assert.Equal("13", GameManagerMenu.thisInstance.roomInfoList[0].RoomData["MapID"]);
	}

	[Fact]
	public void JoinServerLoadsTheMapAndJoinsTheRoom()
	{
		Streets();
		Room("r2", 1, "13", "Hill Valley", 1, 32, 111);
		// Row 2 is r2, the mode 1 room, which joins as CTP. Joining raises its listed count from 1
		// to 2.
		JoinRow(2);
		Assert.Equal(S.Deploy, Screen);
		Assert.Equal("Hill Valley", Loading.mapName.text);
		Assert.Equal("r2", GameManager.instance.currentRoomID);
		Assert.Equal(GameManager.GameModeTypes.CTP, GameManager.currentGameMode);
		Assert.False(GameManager.instance.isServerCreator);
		Run("call MenuTargets.ServerList");
		Assert.EndsWith("Hill Valley | 2 / 32", ServerRows()[1]);
	}

	[Fact]
	public void CustomMapTabsListPublicNamedSupportedMapsOnce()
	{
		Maps();
		Run("call MenuTargets.ServerCreatorMaps", "call MapListManager.UpdateCustomMapListTopMaps");
		// Of six records, two remain. Hidden is private, New Map and Future (version 999) are left
		// out, and of the two maps named Castle only the first in the tab's order is kept.
		Assert.Equal(new[] { "Docks Remix by ann", "Castle by bob" }, MapRows());
		ButtonPropertiesServers docks = Row(MapList.instance, 102);
		// For Docks Remix, T 8 and C 80 fill the favourite and play counts, and the third label
		// shows its E value.
		Assert.Equal(new[] { "8", "80", "Feb 15" }, new[] { docks.favoriteTotal.text, docks.playedTotal.text, docks.ping.text });
		Run("call MapListManager.UpdateCustomMapListCreatedMaps");
		// Sorted by D descending, ann's Castle from month 5 comes before bob's from month 1, so
		// hers keeps the name.
		Assert.Equal(new[] { "Castle by ann", "Docks Remix by ann" }, MapRows());
		Run("call MapListManager.UpdateCustomMapListUpdatedMaps");
		Assert.Equal(new[] { "Castle by bob", "Docks Remix by ann" }, MapRows());
		Run("call MapListManager.UpdateCustomMapListFavoriteMaps");
		// Only the MapsCFavs row whose O is simplebob is listed.
		Assert.Equal(new[] { "Docks Remix by ann" }, MapRows());
		Run("call MapListManager.UpdateCustomMapListMyMaps");
		// My Maps keeps the private Hidden map, which the public tabs leave out.
		Assert.Equal(new[] { "Castle by bob", "Hidden by bob" }, MapRows());
	}

	[Fact]
	public void FavouriteAMapOnceAndRemoveAFavourite()
	{
		Maps();
		Run("call MenuTargets.ServerCreatorMaps", "call MapListManager.UpdateCustomMapListTopMaps");

		ButtonMapAddFavorite add = Row(MapList.instance, 102).favoriteButton.GetComponent<ButtonMapAddFavorite>();
		// The first click sends M1 with the map id. The second sends nothing, so the total rises
		// once, from 8 to 9.
		Assert.Contains("sent: M1(102)", Click(add.gameObject));
		Assert.DoesNotContain("sent:", Click(add.gameObject));
		Assert.Equal("9", add.favoriteTotalLabel.text);

		Run("call MapListManager.UpdateCustomMapListFavoriteMaps");
		GameObject delete = Row(MapList.instance, 102).deleteButton;
		// Deleting sends M2 with the favourite row's F value of 501 rather than the map id 102,
		// and the delete button then hides.
		Assert.Contains("sent: M2(501)", Click(delete));
		Assert.False(delete.activeSelf);
	}

	[Fact]
	public void DeployAfterTheCountdownSpawnsAndShowsTheHUD()
	{
		Streets();
		JoinRow(1);
		Run("call PlayManager.OpenPlayMenu", "call PlayManager.DeployNow");
		Assert.Equal(S.Deploy, Screen);
		// DeployNow during the countdown only shows the time left; once 5 seconds have run, the
		// next call sends AB(1) and the HUD replaces the menu.
		Assert.StartsWith("Deploy : 4.", PlayManager.instance.deployButtonLabel.text);

		Run("run 5");
		Assert.Equal("Deploy Now", PlayManager.instance.deployButtonLabel.text);
		Assert.Contains("sent: AB(1)", Run("call PlayManager.DeployNow"));
		Assert.Equal(S.None, Screen);
		Assert.True(GameManager.instance.playerIsAlive && HUDManager.instance.hudParent.activeSelf);
		Assert.False(MenuManager.instance.menuParent.activeSelf);

		// The DI message returns the player to the Deploy screen, dead but allowed to spawn again.
		Run("server DI");
		Assert.Equal(S.Deploy, Screen);
		Assert.True(GameManager.allowedToSpawn && !GameManager.instance.playerIsAlive);
	}

	[Fact]
	public void KillsMovePlayersUpTheScoreboardAndLeaversGo()
	{
		Streets();
		JoinRow(1);
		// Each BS line gives an id, a name, two fields and four numbers. The second number is the
		// team: Me and Cid have 1 and share the ally board, while Ann has 2. The third number is
		// kills and the fourth is deaths.
		Run("server AP me", "server BS me Me \"\" \"\" 3 1 0 0", "server BS ann Ann c1 ABC 5 2 2 1", "server BS cid Cid \"\" \"\" 1 1 1 0");
		Assert.Equal(new[] { "Cid 1", "Me 0" }, Board(ScoreboardListAlly.instance));
		Assert.Equal(new[] { "Ann 2" }, Board(ScoreboardListEnemy.instance));

		// BQ names the victim, then the killer. Ann's deaths go from 1 to 2 and Me's kills from 0
		// to 2, and BR removes Cid from the board.
		Run("server BQ ann me", "server BQ cid me", "server BR cid");
		Assert.Equal(new[] { "Me 2" }, Board(ScoreboardListAlly.instance));
		Assert.Equal(2, GameManager.players["ann"].deaths);
		Assert.True(ScoreboardManager.instance.enemyScoreboard.activeSelf);

		// BT brings up the final scoreboard.
		Run("server BT");
		Assert.Equal(S.FinalScoreboard, Screen);
		Assert.True(GameManager.instance.showingFinalScoreboard);
	}

	[Fact]
	public void WithoutTeamsEveryoneIsOnTheAllyBoard()
	{
		Room("r1", 0, "20", "Paradise City", 2, 40, 102);
		JoinRow(1);
		Run("server AP me", "server BS me Me \"\" \"\" 3 1 0 0", "server BS ann Ann \"\" \"\" 5 2 4 1");
		// Mode 2, Free For All, has no teams, so Ann, on team 2, joins Me on the ally board and
		// ranks first with 4 kills.
		Assert.Equal(new[] { "Ann 4", "Me 0" }, Board(ScoreboardListAlly.instance));
		Assert.False(ScoreboardManager.instance.enemyScoreboard.activeSelf);
	}

	[Fact]
	public void SwitchTeamsAsksTheServerAndSuicideKills()
	{
		Streets();
		JoinRow(1);
		// The switch request O() has no arguments, and the suicide afterwards ends the life that
		// the deploy started.
		Assert.Contains("sent: O()", Run("call PlayManager.SwitchTeams"));
		Run("run 5", "call PlayManager.DeployNow");
		Assert.True(GameManager.instance.playerIsAlive);
		Run("call PlayManager.Suicide");
		Assert.False(GameManager.instance.playerIsAlive);
	}

	[Fact]
	public void CustomMapScreenshotsShowInTheListsAndWhileLoading()
	{
		Room("c1", 1, "19", "Castle", 0, 16, 109, 101);
		Maps();
		// MapsCImages holds the 8-wide list image and MapsCImagesLarge the 16-wide loading image.
		// Both are keyed by map id 101 and read from field D.
		Put("MapsCImages", "101", "D", Jpeg(8, 4));
		Put("MapsCImagesLarge", "101", "D", Jpeg(16, 8));

		Run("call ServerManager.RefreshList");
		Assert.Equal(8, Row(GameServerList.instance, 1).mapScreenshot.mainTexture.width);
		// With a screenshot shown, the row hides its plain map image.
		Assert.False(Row(GameServerList.instance, 1).mapImage.gameObject.activeSelf);
		JoinRow(1, false);
		Assert.Equal(16, Loading.mapScreenshot.mainTexture.width);
		Run("call MenuTargets.ServerCreatorMaps", "call MapListManager.UpdateCustomMapListTopMaps");
		Assert.Equal(8, Row(MapList.instance, 101).mapScreenshot.mainTexture.width);
	}

	[Fact]
	public void VoiceServerListHoldsTheVoiceRooms()
	{
		Backend.AddRoom("v1", "Voice", new Dictionary<string, string> { { "ServerName", "Chat" } }, 2);
		Run("call LoginManager.InitialPlayButton", "call MenuTargets.VoiceSelectCurrent");
		Assert.Equal(S.VoiceServerList, Screen);
		// Only the room of type Voice is listed.
		Assert.Equal(new[] { "v1" }, GameManagerMenu.thisInstance.roomInfoList.Select(r => r.Id));
	}

	// The editor scene holds the custom map's objects.
	[Fact]
	public void ACustomMapRoomLoadsTheMapsObjects()
	{
		JoinCustomMapRoom();
		// Half a second lets the map's objects load, and the loading text reaches 100%.
		Run("run 0.5");
		Assert.Equal(S.Deploy, Screen);
		Assert.Equal(3, BuilderActions.instance.mapObjects.Count);
		Assert.Equal(2, BuilderActions.instance.mapObjects[2].subMapObjects.Count);
		Assert.Equal("Loading Castle 100%", Loading.serverName.text);
		Assert.Equal(101, PlayManager.instance.customMapID);
	}

	[Fact]
	public void ChangeMapSendsTheChosenMap()
	{
		JoinCustomMapRoom();
		Run("call InGameCustomMapLoader.RequestLoadPlayableMapsList", "call ButtonSelectCustomMap@Castle.OnClick");
		// Picking the Castle entry makes the set request send message 15 with map id 101.
		Assert.Contains("sent: 15(101)", Run("call InGameCustomMapLoader.RequestSetMap"));
	}
}

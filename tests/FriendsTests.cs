/*
 * Fills the backend with bob's friends, ann's row for bob, a clan and three rooms, then checks the
 * friends list and the short list, adding and editing friends, the status written into friends'
 * rows, profiles, reports, votes, admin controls, clan controls and the refreshes the server
 * triggers. Rows are written straight into backend tables with Put and read back through
 * BigDB.Load; UI actions go through Run and the View profile helper. Outgoing messages are checked
 * in the printed "sent:" lines or in a room connection's outbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using Xunit;

// Friends, profiles, clans and moderation.
public class FriendsTests : HostTest
{
	// Bob's friends: ann online a minute ago, carl marked online but three hours old, dave in game in room1.
	// Ann's list holds bob. Bob leads clan c1 (rank 5, server ranks 4); ann and dave are members.
	public FriendsTests()
	{
		// FriendsList rows are looked up by owner (O) and by friend (P), so both indexes are
		// defined before any row is added.
		Backend.DefineIndex("FriendsList", "OIndex", "O");
		Backend.DefineIndex("FriendsList", "PIndex", "P");
		foreach (string name in new[] { "ann", "carl", "dave" }) Backend.AddUser(name, "pw", name + "@example.com");
		Put("PlayerObjects", "simplebob", "ClanID", "c1", "ClanRank", 5, "ClanGameServersRank", 4, "ClanVoiceServersRank", 4);
		Put("PlayerObjects", "simpleann", "XP", 1600, "TotalKills", 10, "TotalDeaths", 4, "ClanID", "c1", "ClanName", "Wolves", "ClanTag", "WLF", "ClanCreator", "simplebob", "ClanRank", 1,
			"LanguageFlags", 1, "HackingFlags", 2, "ServerKicks", 4, "ServerKickVotes", 5, "ServerIPBans", 6, "ServerIPBanVotes", 7);
		Put("PlayerObjects", "simplecarl", "XP", 0);
		Put("PlayerObjects", "simpledave", "ClanID", "c1", "ClanRank", 5, "ClanGameServersRank", 4, "ClanVoiceServersRank", 1);
		// Rows 1, 2 and 4 are bob's own friends; row 3 is ann's row for bob, the one his status
		// gets written into.
		Friend(1, "simplebob", "simpleann", true, "Y", 1);
		Friend(2, "simplebob", "simplecarl", true, "Y", 180);
		Friend(3, "simpleann", "simplebob", false, "N", 9000);
		Friend(4, "simplebob", "simpledave", true, "G", 1, "room1");
		Room("room1", "simpledave");
		Room("room2", "simplebob");
		Room("room3", "simpledave", "c1");
	}

	static void Friend(int id, string owner, string friend, bool online, string status, int minutesAgo, string room = "")
	{
		Put("FriendsList", id.ToString(), "I", id, "O", owner, "P", friend, "L", online, "M", status == "G", "S", status, "R", room, "A", "Z", "D", DateTime.UtcNow.AddMinutes(-minutesAgo));
	}

	// A room of clanID's clan when one is given.
	static void Room(string id, string creator, string clanID = null)
	{
		// A game room on map 17; BelongsToCreatorsClan is bool.ToString of whether a clan ID was
		// given, so room3 gives "True" with clan c1 while room1 and room2 give "False" with a null
		// clan ID.
		Backend.AddRoom(id, "Game", new Dictionary<string, string> { { "MapID", "17" }, { "MapName", "Zombie Mountains" }, { "GameMode", "0" },
			{ "ServerName", id }, { "MaxPlayers", "24" }, { "MapVersionNumber", "114" }, { "ServerCreator", creator },
			{ "BelongsToCreatorsClan", (clanID != null).ToString() }, { "BelongsToClanID", clanID }, { "BelongsToClanName", "Wolves" }, { "BelongsToClanTag", "WLF" } }, 1);
	}

	static DatabaseObject Row(string key)
	{
		DatabaseObject row = null;
		// The row is read right after Load returns, so the helper relies on the callback having
		// run by then; otherwise it returns null.
		new BigDB().Load("FriendsList", key, o => row = o);
		return row;
	}

	static string Status(long id)
	{
		// List buttons are keyed by the friends row id, so Status(2) reads carl's row.
		return FriendsList.instance.listButtons[id].GetComponent<ButtonPropertiesFriendsList>().statusLabel.text;
	}

	// Joins the listed room of that row; ann joins it too.
	static void JoinWithAnn(int row)
	{
		// JoinServer takes the server list row; after a run of 1, the PlayerJoined message adds
		// ann to the room with her clan c1 and tag WLF.
		Run("call ServerManager.JoinServer " + row, "run 1", "server " + NetKeys.PlayerJoined + " simpleann ann c1 WLF 6 2 5 1");
	}

	// What a scoreboard row's profile button does, then the given tab.
	static string View(string playerID, string tab = "SetContentToProfile")
	{
		// Makes a bare profile button for the player and sends it OnClick, as a scoreboard row
		// would, then opens the given tab and returns the printed text.
		ButtonPlayerProfileObject button = new GameObject("profileButton").AddComponent<ButtonPlayerProfileObject>();
		button.playerID = playerID;
		button.SendMessage("OnClick");
		return Run("call PlayerProfileManager." + tab);
	}

	static PlayerProfileManager P
	{
		get { return PlayerProfileManager.instance; }
	}

	[Fact]
	public void FriendsListShowsStatusOrTimeAndTheShortListOnlyOnlineFriends()
	{
		LoginAs("bob", "secret");
		Run("call MenuTargets.FriendsList");

		// Bob owns three rows, 1, 2 and 4. Carl is marked online but was last seen 180 minutes
		// ago, so his status shows 3 Hours, while dave, who is in a game, shows the game type's
		// name. The short list keeps only ann and dave.
		Assert.Equal(3, FriendsList.instance.listButtons.Count);
		Assert.Contains("Online", Status(1));
		Assert.Contains("3 Hours", Status(2));
		Assert.Contains(GameManager.instance.gameTypeStrings["Z"], Status(4));
		Assert.Equal(new long[] { 1, 4 }, FriendsListShort.instance.listButtons.Keys.OrderBy(k => k));
		// Logged in, the short list sits at x 0; after a fresh start as a guest it is moved off to
		// -1000.
		Assert.Equal(0f, MenuManager.instance.friendsListShort.localPosition.x);

		Scenes.Start(Scenes.Menu);
		Run("call LoginManager.InitialPlayButton");
		Assert.Equal(-1000f, MenuManager.instance.friendsListShort.localPosition.x);
	}

	[Fact]
	public void AddFriendRefusesGuestsAndYourselfAndSendsOtherwise()
	{
		LoginAs("bob", "secret");
		// Adding your own ID or a Guest ID is refused with a popup and nothing is sent; any other
		// ID sends AddFriend with it.
		string printed = Run("call FriendsManager.AddFriend simplebob");
		Assert.Contains("popup: You cannot Add yourself.", printed);
		Assert.DoesNotContain("sent:", printed);
		Assert.Contains("popup: Guests cannot be friends.", Run("call FriendsManager.AddFriend Guest7"));
		Assert.Contains("sent: " + NetKeys.AddFriend + "(\"simplecarl\")", Run("call FriendsManager.AddFriend simplecarl"));
		// The server's general popup message is shown as a popup with its text.
		Assert.Contains("popup: Request sent", Run("server " + NetKeys.GeneralPopUpMessage + " \"Request sent\""));

		// Carl's profile shows an add-friend button, which hides once it has been used.
		View("simplecarl");
		Assert.True(P.profileMenuAddFriend.activeSelf);
		Assert.Contains("sent: " + NetKeys.AddFriend + "(\"simplecarl\")", Run("call PlayerProfileManager.AddFriend"));
		Assert.False(P.profileMenuAddFriend.activeSelf);

		// A guest after a fresh start gets a login popup and nothing is sent.
		Scenes.Start(Scenes.Menu);
		printed = Run("call LoginManager.InitialPlayButton", "call FriendsManager.AddFriend simplecarl");
		Assert.Contains("popup: Please login to add friends.", printed);
		Assert.DoesNotContain("sent:", printed);
	}

	[Fact]
	public void FriendOptionsDeleteViewAndFindTheFriendsServer()
	{
		LoginAs("bob", "secret");
		// Ann is online but not in a game, so the join-server button stays hidden; deleting her
		// sends her row id, 1.
		Run("call MenuTargets.FriendsList", "call FriendsManager.EditFriend simpleann");
		Assert.False(FriendsManager.instance.editJoinServerButton.activeSelf);
		Assert.Contains("sent: " + NetKeys.DeleteFriend + "(1)", Run("call FriendsManager.DeleteCurrentFriend"));

		// Dave is in room1, so joining is offered. Highlighting his server opens the server list
		// with his name on the room's button, and his profile offers to join him.
		Run("call FriendsManager.EditFriend simpledave");
		Assert.True(FriendsManager.instance.editJoinServerButton.activeSelf);
		Run("call FriendsManager.HighlightCurrentFriendsServer");
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.ServerList, Screen);
		Assert.Equal("dave", GameServerList.instance.listButtons[1].GetComponent<ButtonPropertiesServers>().friendName.text);

		Run("call FriendsManager.ViewCurrentFriendsProfile");
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.NetPlayerProfile, Screen);
		Assert.Equal("dave", P.playerName.text);
		Assert.True(P.profileMenuJoinFriend.activeSelf);
	}

	[Fact]
	public void YourStatusIsWrittenIntoYourFriendsRows()
	{
		LoginAs("bob", "secret");
		// Logging in writes bob's state into ann's row for him, row 3: online, status Y and a
		// last-seen time within the last minute, where the row had N and 9000 minutes.
		Assert.True(Row("3").GetBool("L"));
		Assert.Equal("Y", Row("3").GetString("S"));
		Assert.True(DateTime.UtcNow - Row("3").GetDateTime("D") < TimeSpan.FromMinutes(1));

		// Joining room1 changes the row to G with the room name; dropping the game connection and
		// running 0.1 brings back Y and an empty room.
		JoinWithAnn(1);
		Assert.Equal("G", Row("3").GetString("S"));
		Assert.Equal("room1", Row("3").GetString("R"));

		GameManager.instance.netRooms[NetRoomType.Game].connection.Disconnect();
		Run("run 0.1");
		Assert.Equal("Y", Row("3").GetString("S"));
		Assert.Equal("", Row("3").GetString("R"));
	}

	[Fact]
	public void ProfileShowsNameClanLevelStatsAndReportCounts()
	{
		LoginAs("bob", "secret");
		View("simpleann");
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.NetPlayerProfile, Screen);
		// Ann's XP of 1600 is expected to show as rank 5, and her clan reads as the tag in
		// brackets before the name; the clan creator is kept in her extended profile.
		Assert.Equal(new[] { "ann", "[ WLF ] Wolves", "5", "1600", "10", "4" },
			new[] { P.playerName, P.playerClanName, P.profileRank, P.profileScore, P.profileKills, P.profileDeaths }.Select(l => l.text));
		Assert.Equal("simplebob", GameManager.extendedPlayerProfiles["simpleann"].playerClanCreator);

		// Report adds the hacking and language flags; each other label shows its own count.
		Run("call PlayerProfileManager.SetContentToReport");
		// The report count is LanguageFlags 1 plus HackingFlags 2, which gives 3; kicks 4, kick
		// votes 5, bans 6 and ban votes 7 show as stored.
		Assert.Equal(new[] { "3", "4", "5", "6", "7" }, new[] { P.reportReport, P.reportKicked, P.reportKickVoted, P.reportBanned, P.reportBanVoted }.Select(l => l.text));
	}

	[Fact]
	public void ReportsAndVotesGoToTheRoomOncePerPlayer()
	{
		LoginAs("bob", "secret");
		JoinWithAnn(1);
		View("simpleann", "SetContentToReport");

		Connection game = GameManager.instance.netRooms[NetRoomType.Game].connection;
		// The second VoteKick sends nothing, so the game room gets four messages, each naming
		// simpleann.
		P.ReportLanguage();
		P.ReportHacking();
		P.VoteKick();
		P.VoteKick();
		P.VoteBan();
		Assert.Equal(new[] { NetKeys.ReportLanguage, NetKeys.ReportHacking, NetKeys.VoteServerKick, NetKeys.VoteServerIPBan }, game.Outbox.Select(m => m.Type));
		Assert.All(game.Outbox, m => Assert.Equal("simpleann", m.GetString(0)));
		Assert.Equal(2, GameManager.kickVoteRequests);
	}

	[Fact]
	public void ReportMenuOnlyForOthersInYourRoomAndAdminOnlyForTheServersCreator()
	{
		LoginAs("bob", "secret");
		JoinWithAnn(1);
		// Neither bob himself nor carl, who is not in the room, gets any report section; ann, in
		// the same room, gets report and vote but not admin.
		foreach (string other in new[] { "simplebob", "simplecarl" })
		{
			View(other, "SetContentToReport");
			Assert.False(P.reportMenuReportParent.activeSelf || P.reportMenuVoteParent.activeSelf || P.reportMenuAdminParent.activeSelf);
		}
		View("simpleann", "SetContentToReport");
		Assert.True(P.reportMenuReportParent.activeSelf && P.reportMenuVoteParent.activeSelf);
		Assert.False(P.reportMenuAdminParent.activeSelf);

		// In his own room, and in his clan's room with game servers rank 4, the admin buttons come back with their parent.
		foreach (int row in new[] { 3, 2 })
		{
			JoinWithAnn(row);
			View("simpleann", "SetContentToReport");
			Assert.True(P.reportMenuAdminParent.activeSelf && P.reportMenuAdminKick.activeInHierarchy && P.reportMenuAdminBan.activeInHierarchy);
		}
		// After those rooms, the admin kick and ban send ann's ID.
		Assert.Contains("sent: " + NetKeys.AdminServerKick + "(\"simpleann\")", Run("call PlayerProfileManager.AdminKick"));
		Assert.Contains("sent: " + NetKeys.AdminServerIPBan + "(\"simpleann\")", Run("call PlayerProfileManager.AdminBan"));
	}

	[Fact]
	public void ClanMenuAndClanButtonsSendTheirMessages()
	{
		// Eve has a friends row but no player object.
		Friend(5, "simplebob", "simpleeve", true, "Y", 1);
		LoginAs("bob", "secret");
		// Opening the clan menu asks the info room for the clan's online members.
		Assert.Contains("sent: " + NetKeys.RequestClanMembersListOnline + "(\"c1\")", Run("call MenuTargets.ClanMenu"));

		View("simpleann", "SetContentToClan");
		// Ann is a rank 1 member of bob's clan, below his 5, so the view, admin and rank controls
		// show and invite is hidden. The four clan actions go to the info room, not the game room,
		// each naming her.
		Assert.True(P.clanMenuViewClanProfile.activeSelf && P.clanMenuAdminParent.activeSelf && P.clanMenuRankParent.activeSelf);
		Assert.False(P.clanMenuInvite.activeSelf);
		Connection info = GameManager.instance.netRooms[NetRoomType.Info].connection;
		P.ClanRankPromote();
		P.ClanGameServerDemote();
		P.ClanVoiceServerPromote();
		P.ClanKick();
		Assert.Equal(new[] { NetKeys.ClanPromote, NetKeys.ClanGameServersDemote, NetKeys.ClanVoiceServersPromote, NetKeys.KickFromClan }, info.Outbox.Select(m => m.Type));
		Assert.All(info.Outbox, m => Assert.Equal("simpleann", m.GetString(0)));
		Assert.Contains("sent: " + NetKeys.RequestClanProfile + "(\"c1\")", Run("call PlayerProfileManager.ClanViewClanProfile"));
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.ClanProfile, Screen);

		// The clan tab stays open for a friend with no profile, with nothing to do.
		Run("call MenuTargets.FriendsList", "call FriendsManager.EditFriend simpleeve", "call FriendsManager.ViewCurrentFriendsProfile");
		Assert.False(P.clanMenuViewClanProfile.activeSelf);

		// Carl has no clan, so only invite is offered, and it sends his ID.
		View("simplecarl", "SetContentToClan");
		Assert.False(P.clanMenuViewClanProfile.activeSelf || P.clanMenuAdminParent.activeSelf);
		Assert.Contains("sent: " + NetKeys.InviteToClan + "(\"simplecarl\")", Run("call PlayerProfileManager.ClanInvite"));
	}

	[Fact]
	public void ClanControlsNeedARankAboveTheMembers()
	{
		LoginAs("bob", "secret");
		Run("call MenuTargets.ClanMenu");
		// Dave: clan rank 5 like bob, game servers rank 4 like bob, voice servers rank 1.
		View("simpledave", "SetContentToClan");
		// Equal ranks hide the admin, rank and game-server controls; only voice stays, where bob's
		// 4 is above dave's 1.
		Assert.False(P.clanMenuAdminParent.activeSelf || P.clanMenuRankParent.activeSelf || P.clanMenuGameParent.activeSelf);
		Assert.True(P.clanMenuVoiceParent.activeSelf);
	}

	[Fact]
	public void ServerFriendMessagesRefreshTheList()
	{
		LoginAs("bob", "secret");
		Run("call MenuTargets.FriendsList");
		DatabaseObject ann = Row("1");
		// Ann's row is changed directly in the backend. UpdateFriend alone still shows Online, and
		// the in-game status appears only after a run of 1.
		ann.Set("S", "G").Set("M", true).Set("R", "room1").Save();

		Run("server " + NetKeys.UpdateFriend);
		Assert.Contains("Online", Status(1));
		Run("run 1");
		Assert.Contains(GameManager.instance.gameTypeStrings["Z"], Status(1));

		// Eve is listed twice, in rows 5 and 6, and the list refresh still shows row 5.
		Friend(5, "simplebob", "simpleeve", true, "Y", 1);
		Friend(6, "simplebob", "simpleeve", true, "Y", 1);
		Run("server " + NetKeys.UpdateFriendsList);
		Assert.Contains("Online", Status(5));

		// A friend listed twice doesn't stop the next refresh.
		Friend(7, "simplebob", "simplefred", true, "Y", 1);
		Run("server " + NetKeys.UpdateFriendsList);
		Assert.Contains("Online", Status(7));
	}
}

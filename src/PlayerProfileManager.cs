/*
 * Drives the profile screen for the player whose ID is
 * GameManagerMenu.thisInstance.netPlayerProfileID, with three tabs: Profile, Report and Clan.
 * UpdateAll is the entry point. CheckGuests sets the two guest flags first, because every later
 * step reads them, and then the name, sub-menu, selected tab and 3D model are refreshed. Each
 * tab's content method records profileType and fills its labels from
 * GameManager.extendedPlayerProfiles. It then shows or hides action buttons by comparing the
 * target with you, your clan ranks and the game or voice room you joined. Button handlers pass the
 * target ID on to FriendsManager or GameManager, and most hide their own button first.
 */
using UnityEngine;

public class PlayerProfileManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so each awakening instance replaces the previous one; other scripts reach
	/// the screen through it.
	/// </summary>
	public static PlayerProfileManager instance;

	/// <summary>
	/// Records which tab was filled last. Each Update*Content method sets it, so SetMenuSelection
	/// reopens the same tab on the next UpdateAll.
	/// </summary>
	[System.NonSerialized] public ProfileType profileType;
	/// <summary>
	/// Chooses between the game-room and voice-room lists and calls in the report, vote and admin
	/// actions. This class reads it but never assigns it.
	/// </summary>
	[System.NonSerialized] public ReportType reportType;

	/// <summary>
	/// Moved off screen rather than deactivated when you are a guest; see UpdateSubMenu.
	/// </summary>
	public GameObject subMenuParent;

	public UIToggle profileUIToggle;										
	public GameObject profileContent;
	public GameObject profileMenuParent;
	public GameObject profileMenuAddFriend;
	public GameObject profileMenuDeleteFriend;
	public GameObject profileMenuJoinFriend;

	public UIToggle reportUIToggle;
	public GameObject reportContent;
	public GameObject reportMenuParent;
	public GameObject reportMenuReportParent;
	public GameObject reportMenuVoteParent;
	public GameObject reportMenuAdminParent;
	public GameObject reportMenuAdminKick;
	public GameObject reportMenuAdminBan;

	/// <summary>
	/// Wrapper of the Clan tab toggle, moved off screen when the viewed player is a guest.
	/// </summary>
	public GameObject clanUIToggleParent;
	public UIToggle clanUIToggle;
	public GameObject clanContent;
	public GameObject clanMenuParent;
	public GameObject clanMenuViewClanProfile;
	public GameObject clanMenuInvite;
	public GameObject clanMenuAdminParent;
	public GameObject clanMenuRankParent;
	public GameObject clanMenuGameParent;
	public GameObject clanMenuVoiceParent;

	public UILabel playerName;
	public UILabel playerClanName;
	
	/// <summary>
	/// True when your own player ID starts with "Guest"; set by CheckGuests.
	/// </summary>
	[System.NonSerialized] public bool yourAreGuest;
	/// <summary>
	/// True when the viewed ID starts with "Guest" or has no entry in extendedPlayerProfiles. While
	/// it is false, the code here indexes that dictionary without checking the key.
	/// </summary>
	[System.NonSerialized] public bool playerIsGuest;

	public UILabel profileRank;
	public UILabel profileScore;
	public UILabel profileKills;
	public UILabel profileDeaths;
	public UILabel profileNPCKills;
	
	public UILabel reportReport;
	public UILabel reportKicked;
	public UILabel reportKickVoted;
	public UILabel reportBanned;
	public UILabel reportBanVoted;
	
	public UILabel clanRank;
	public UILabel clanGameServersRank;
	public UILabel clanVoiceServersRank;

	/// <summary>
	/// Transform under which CharacterCustomizer places the preview model.
	/// </summary>
	public GameObject uiModel3DTarget;

	void Awake()
	{
		instance = this;
	}

	/***************************************************************************************************/
	
	public void UpdateAll()
	{
		// Must run first. Every later step reads playerIsGuest and yourAreGuest, and the non-guest
		// branches rely on the profile entry existing.
		CheckGuests();
		
		UpdateName();
		UpdateSubMenu();

		// Reopens whichever tab profileType names, which is the tab the last content update chose.
		SetMenuSelection();

		Update3DCharacterDisplay();
	}

	/***************************************************************************************************/
	
	public void SetMenuSelection()
	{
		// A profileType outside these three cases leaves both the tab selection and the content
		// untouched.
		switch(profileType)
		{
		case ProfileType.Profile:

			SetContentToProfile();
			break;

		case ProfileType.Report:

			SetContentToReport();
			break;
			
		case ProfileType.Clan:
			
			SetContentToClan();
			break;
		}
	}

	/***************************************************************************************************/
	
	public void SetContentToProfile()
	{
		// Marks the tab toggle as selected before its content and buttons are rebuilt; the Report
		// and Clan variants below follow the same pattern.
		profileUIToggle.value = true;

		UpdateProfileContent();
	}
	
	/***************************************************************************************************/
	
	public void SetContentToReport()
	{
		reportUIToggle.value = true;
		
		UpdateReportContent();
	}
	
	/***************************************************************************************************/
	
	public void SetContentToClan()
	{
		clanUIToggle.value = true;
		
		UpdateClanContent();
	}

	/***************************************************************************************************/
	
	public void Update3DCharacterDisplay()
	{
		// Guests, and profiles whose currentCharacter is 10, both get character 10 tinted white.
		// ContainsKey only guards the second test. The else branch indexes the entry directly, so
		// it relies on CheckGuests having set playerIsGuest for a missing profile.
		if(playerIsGuest || (GameManager.extendedPlayerProfiles.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].currentCharacter==10))
		{
			CharacterCustomizer.instance.UpdateUIModel3D(10,uiModel3DTarget.transform);
			CharacterCustomizer.instance.UpdateCharacterColorPreview(10,Color.white);
		}
		else
		{
			// Uses the stored character with its saved color; e.g. currentCharacter 3 shows model
			// 3 tinted with currentColor.
			CharacterCustomizer.instance.UpdateUIModel3D(GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].currentCharacter,uiModel3DTarget.transform);
			CharacterCustomizer.instance.UpdateCharacterColorPreview(GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].currentCharacter,GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].currentColor);
		}
	}
	
	/***************************************************************************************************/
	
	public void UpdateProfileRightMenu()
	{
		// No friend buttons appear when either side is a guest or when you view your own profile.
		if(playerIsGuest || yourAreGuest || GameManagerMenu.thisInstance.netPlayerProfileID==GameManager.yourPlayerID)
		{
			profileMenuAddFriend.SetActive(false);
			profileMenuDeleteFriend.SetActive(false);
			profileMenuJoinFriend.SetActive(false);
		}
		else if(FriendsObjects.instance.objectProfilesByFriendPlayerID.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID))
		{
			// Already a friend: Delete is offered and Add never is.
			profileMenuAddFriend.SetActive(false);
			profileMenuDeleteFriend.SetActive(true);

			// Join appears only when the friend entry has a non-empty roomID and status "G"; any
			// other status hides it.
			if(FriendsObjects.instance.objectProfilesByFriendPlayerID[GameManagerMenu.thisInstance.netPlayerProfileID].roomID!=string.Empty
			&& FriendsObjects.instance.objectProfilesByFriendPlayerID[GameManagerMenu.thisInstance.netPlayerProfileID].status=="G")
			{
				profileMenuJoinFriend.SetActive(true);
			}
			else
			{
				profileMenuJoinFriend.SetActive(false);
			}
		}
		else
		{
			// Not yet a friend: only Add is offered.
			profileMenuAddFriend.SetActive(true);
			profileMenuDeleteFriend.SetActive(false);
			profileMenuJoinFriend.SetActive(false);
		}
	}
	
	/***************************************************************************************************/
	
	public void AddFriend()
	{
		// Hidden at once, so the button cannot be clicked again before the menu is rebuilt.
		profileMenuAddFriend.SetActive(false);
		
		FriendsManager.instance.AddFriend(GameManagerMenu.thisInstance.netPlayerProfileID);
	}
	
	/***************************************************************************************************/
	
	public void DeleteFriend()
	{
		profileMenuDeleteFriend.SetActive(false);
		
		// DeleteCurrentFriend takes no argument, so the target is passed through
		// friendPlayerIDToEdit, which must be set just before the call.
		FriendsManager.instance.friendPlayerIDToEdit = GameManagerMenu.thisInstance.netPlayerProfileID;

		FriendsManager.instance.DeleteCurrentFriend();
	}
	
	/***************************************************************************************************/
	
	public void JoinFriend()
	{
		profileMenuJoinFriend.SetActive(false);
		
		// Same hand-off as DeleteFriend: the target ID goes into friendPlayerIDToEdit before
		// HighlightCurrentFriendsServer runs.
		FriendsManager.instance.friendPlayerIDToEdit = GameManagerMenu.thisInstance.netPlayerProfileID;
		
		FriendsManager.instance.HighlightCurrentFriendsServer();
	}
	
	/***************************************************************************************************/
	
	public void UpdateReportRightMenu()
	{
		// Report and vote buttons need you to not be a guest and the target to be someone else.
		// The target must also be listed in the game room you joined or in the voice room you
		// joined.
		if(!yourAreGuest && GameManagerMenu.thisInstance.netPlayerProfileID!=GameManager.yourPlayerID)
		{
			if((GameManager.joinedroom && GameManager.players.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID)) || (GameManager.joinedVoiceRoom && GameManager.voicePlayers.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID)))
			{
				reportMenuReportParent.SetActive(true);
				reportMenuVoteParent.SetActive(true);
				
				// Kick is allowed for the server's creator. It is also allowed when the server's
				// clan ID equals yours and your rank for that server kind is at least
				// kickRankRequired. E.g. game-server rank 3 with kickRankRequired 3 shows Kick,
				// and rank 2 hides it.
				if((reportType==ReportType.Game && (GameManager.instance.gameServerCreator==GameManager.yourPlayerID || ( GameManager.gameServerClanID==GameManager.yourClanID && GameManager.yourClanGameServersRank>=GameManager.kickRankRequired)))
				|| (reportType==ReportType.Voice && (GameManager.voiceServerCreator==GameManager.yourPlayerID || ( GameManager.gameServerClanID==GameManager.yourClanID && GameManager.yourClanVoiceServersRank>=GameManager.kickRankRequired))))
				{
					reportMenuAdminKick.SetActive(true);
				}
				else
				{
					reportMenuAdminKick.SetActive(false);
				}
				
				// Same test as Kick but against banIPRankRequired, so with different thresholds
				// one button can show without the other.
				if((reportType==ReportType.Game && (GameManager.instance.gameServerCreator==GameManager.yourPlayerID || ( GameManager.gameServerClanID==GameManager.yourClanID && GameManager.yourClanGameServersRank>=GameManager.banIPRankRequired)))
				|| (reportType==ReportType.Voice && (GameManager.voiceServerCreator==GameManager.yourPlayerID || ( GameManager.gameServerClanID==GameManager.yourClanID && GameManager.yourClanVoiceServersRank>=GameManager.banIPRankRequired))))
				{
					reportMenuAdminBan.SetActive(true);
				}
				else
				{
					reportMenuAdminBan.SetActive(false);
				}
				
				// Reads the two children set just above, so it must come after both. The admin
				// group is hidden when neither action is allowed.
				if(reportMenuAdminKick.activeSelf || reportMenuAdminBan.activeSelf)
				{
					reportMenuAdminParent.SetActive(true);
				}
				else
				{
					reportMenuAdminParent.SetActive(false);
				}
				
				// Leaving here skips the hide-all block below.
				return;
			}
		}

		
		// Reached when you are a guest, you view yourself, or the target is in neither joined
		// room; every report control is then hidden.
		reportMenuReportParent.SetActive(false);
		reportMenuVoteParent.SetActive(false);
		reportMenuAdminParent.SetActive(false);
		reportMenuAdminKick.SetActive(false);
		reportMenuAdminBan.SetActive(false);
	}
	
	/***************************************************************************************************/
	
	public void ReportLanguage()
	{
		// A reportType other than Game or Voice does nothing here or in the other report, vote and
		// admin handlers.
		switch(reportType)
		{
		case ReportType.Game:
			
			// Each report kind is sent once per player still in the room, guarded by a flag on the
			// room entry, and only while the request counter is above zero.
			if(GameManager.players.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].reportLanguage && GameManager.languageFlagRequests>0)
			{
				// The flag is set before the request, so a repeated click for the same room entry
				// is ignored without waiting for any reply.
				GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].reportLanguage = true;
				
				GameManager.instance.ReportLanguage(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
			
		case ReportType.Voice:
			
			// The voice room keeps its own entries and flags, so a player can be reported once in
			// each list.
			if(GameManager.voicePlayers.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].reportLanguage && GameManager.languageFlagRequests>0)
			{
				GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].reportLanguage = true;
				
				GameManager.instance.ReportLanguage(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
		}
	}
	
	/***************************************************************************************************/
	
	public void ReportHacking()
	{
		switch(reportType)
		{
		case ReportType.Game:
			
			// Same one-time rule as language reports, using the reportHacking flag and the
			// hackingFlagRequests counter.
			if(GameManager.players.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].reportHacking && GameManager.hackingFlagRequests>0)
			{
				GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].reportHacking = true;
				
				GameManager.instance.ReportHacking(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
			
		case ReportType.Voice:
			
			if(GameManager.voicePlayers.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].reportHacking && GameManager.hackingFlagRequests>0)
			{
				GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].reportHacking = true;
				
				GameManager.instance.ReportHacking(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
		}
	}

	/***************************************************************************************************/

	public void VoteKick()
	{
		switch(reportType)
		{
		case ReportType.Game:
			
			// One kick vote per room entry, and only while kickVoteRequests is above zero.
			if(GameManager.players.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerKick && GameManager.kickVoteRequests>0)
			{
				GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerKick = true;
				
				GameManager.instance.VoteServerKick(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
			
		case ReportType.Voice:
			
			if(GameManager.voicePlayers.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerKick && GameManager.kickVoteRequests>0)
			{
				GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerKick = true;
				
				// A voice-room kick vote goes through its own call rather than VoteServerKick.
				GameManager.instance.VoteVoiceServerKick(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
		}
	}
	
	/***************************************************************************************************/
	
	public void VoteBan()
	{
		switch(reportType)
		{
		case ReportType.Game:
			
			// One ban vote per room entry, and only while banVoteRequests is above zero.
			if(GameManager.players.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerIPBan && GameManager.banVoteRequests>0)
			{
				GameManager.players[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerIPBan = true;
				
				GameManager.instance.VoteServerIPBan(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
			
		case ReportType.Voice:
			
			if(GameManager.voicePlayers.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID) && !GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerIPBan && GameManager.banVoteRequests>0)
			{
				GameManager.voicePlayers[GameManagerMenu.thisInstance.netPlayerProfileID].voteServerIPBan = true;
				
				GameManager.instance.VoteVoiceServerIPBan(GameManagerMenu.thisInstance.netPlayerProfileID);
			}
			break;
		}
	}

	/***************************************************************************************************/
	
	public void AdminKick()
	{
		switch(reportType)
		{
		case ReportType.Game:
			
			// No rank check happens here. The button is only visible when UpdateReportRightMenu
			// granted kick rights.
			GameManager.instance.AdminServerKick(GameManagerMenu.thisInstance.netPlayerProfileID);
			break;
			
		case ReportType.Voice:
			
			GameManager.instance.AdminVoiceServerKick(GameManagerMenu.thisInstance.netPlayerProfileID);
			break;
		}
	}
	
	/***************************************************************************************************/
	
	public void AdminBan()
	{
		switch(reportType)
		{
		case ReportType.Game:
			
			// Like AdminKick, this relies on UpdateReportRightMenu having shown the Ban button
			// only to those with ban rights.
			GameManager.instance.AdminServerIPBan(GameManagerMenu.thisInstance.netPlayerProfileID);
			break;
			
		case ReportType.Voice:
			
			GameManager.instance.AdminVoiceServerIPBan(GameManagerMenu.thisInstance.netPlayerProfileID);
			break;
		}
	}
	
	/***************************************************************************************************/
	
	public void UpdateClanRightMenu()
	{
		// A guest, or an empty playerClanID, means no clan, so View Clan is hidden.
		if(!playerIsGuest && GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanID!=string.Empty)
		{
			clanMenuViewClanProfile.SetActive(true);
		}
		else
		{
			clanMenuViewClanProfile.SetActive(false);
		}
		
		
		// Invite needs your clan rank to be at least 3 and the target to be clanless and not a
		// guest.
		if(GameManager.yourClanRank>=3 && !playerIsGuest && GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanID==string.Empty)
		{
			clanMenuInvite.SetActive(true);
		}
		else
		{
			clanMenuInvite.SetActive(false);
		}
		
		
		// Clan admin groups need both sides to be registered, a target other than yourself, and a
		// target in your own clan. playerIsGuest is tested first, so a missing profile entry is
		// never indexed.
		if(playerIsGuest 
		|| yourAreGuest 
		|| GameManagerMenu.thisInstance.netPlayerProfileID==GameManager.yourPlayerID 
		|| GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanID!=GameManager.yourClanID)
		{
			clanMenuAdminParent.SetActive(false);
			clanMenuRankParent.SetActive(false);
			clanMenuGameParent.SetActive(false);
			clanMenuVoiceParent.SetActive(false);
		}
		else
		{
			// The admin group needs a strictly higher clan rank than the target; e.g. your rank 3
			// against their 3 hides it, and against their 2 shows it.
			if(GameManager.yourClanRank>GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanRank)
			{
				clanMenuAdminParent.SetActive(true);
			}		
			else
			{
				clanMenuAdminParent.SetActive(false);
			}

			// Rank buttons also need your rank to be at least 4. So a rank-4 member can change a
			// rank-3 member but not another rank-4 one.
			if(GameManager.yourClanRank>=4 && GameManager.yourClanRank>GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanRank)
			{
				clanMenuRankParent.SetActive(true);
			}		
			else			
			{
				clanMenuRankParent.SetActive(false);
			}

			
			// Game- and voice-server rank buttons follow the same rule, using their own rank
			// fields: at least 4, and higher than the target's.
			if(GameManager.yourClanGameServersRank>=4 && GameManager.yourClanGameServersRank>GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanGameServersRank){clanMenuGameParent.SetActive(true);}else{clanMenuGameParent.SetActive(false);}
			if(GameManager.yourClanVoiceServersRank>=4 && GameManager.yourClanVoiceServersRank>GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanVoiceServersRank){clanMenuVoiceParent.SetActive(true);}else{clanMenuVoiceParent.SetActive(false);}
		}
	}

	/***************************************************************************************************/
	
	public void ClanViewClanProfile()
	{
		// The clan ID comes from the viewed profile. The display switches to the clan profile
		// screen right after the request is made.
		GameManager.instance.RequestClanProfile(GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanID);
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanProfile;
	}

	/***************************************************************************************************/
	
	public void ClanInvite()
	{
		// Hidden before the invite is sent, so it cannot be sent twice from this view.
		clanMenuInvite.SetActive(false);

		GameManager.instance.InviteToClan(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	

	/***************************************************************************************************/
	
	public void ClanKick()
	{
		GameManager.instance.KickFromClan(GameManagerMenu.thisInstance.netPlayerProfileID);

		// Unlike the other handlers, this one hides its button group after the call rather than
		// before.
		clanMenuAdminParent.SetActive(false);
	}		

	/***************************************************************************************************/
	
	public void ClanRankPromote()
	{
		// The rank handlers hide nothing, so their buttons stay as they are until the clan content
		// is rebuilt.
		GameManager.instance.ClanPromote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	

	/***************************************************************************************************/
	
	public void ClanRankDemote()
	{
		GameManager.instance.ClanDemote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	
	
	/***************************************************************************************************/
	
	public void ClanGameServerPromote()
	{
		GameManager.instance.ClanGameServersPromote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	
	
	/***************************************************************************************************/
	
	public void ClanGameServerDemote()
	{
		GameManager.instance.ClanGameServersDemote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	
	
	/***************************************************************************************************/
	
	public void ClanVoiceServerPromote()
	{
		GameManager.instance.ClanVoiceServersPromote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	
	
	/***************************************************************************************************/
	
	public void ClanVoiceServerDemote()
	{
		GameManager.instance.ClanVoiceServersDemote(GameManagerMenu.thisInstance.netPlayerProfileID);
	}	

	/***************************************************************************************************/
	
	public void UpdateProfileContent()
	{
		// Recorded so SetMenuSelection reopens this tab on the next UpdateAll.
		profileType = ProfileType.Profile;
		
		// Buttons are refreshed before the labels, and for guests too.
		UpdateProfileRightMenu();
		
		// Guests have no stored stats, so all five labels are blanked.
		if(playerIsGuest)
		{
			profileRank.text = string.Empty;
			profileScore.text = string.Empty;
			profileKills.text = string.Empty;
			profileDeaths.text = string.Empty;
			profileNPCKills.text = string.Empty;
		}
		else
		{
			// The Rank label shows level, and the Score label shows XP.
			profileRank.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].level.ToString();
			profileScore.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].XP.ToString();
			profileKills.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].totalKills.ToString();
			profileDeaths.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].totalDeaths.ToString();
			profileNPCKills.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].totalNPCKills.ToString();
		}
	}
	
	/***************************************************************************************************/
	
	public void UpdateReportContent()
	{
		// Same pattern as the Profile tab: record the tab, rebuild the buttons, then fill or blank
		// the labels.
		profileType = ProfileType.Report;
		
		UpdateReportRightMenu();
		
		if(playerIsGuest)
		{
			reportReport.text = string.Empty;
			reportKicked.text = string.Empty;
			reportKickVoted.text = string.Empty;
			reportBanned.text = string.Empty;
			reportBanVoted.text = string.Empty;
		}
		else
		{
			// Report shows the hacking and language flags added up, e.g. 2 hacking + 3 language
			// shows 5.
			reportReport.text = (GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].hackingFlags+GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].languageFlags).ToString();
			reportKicked.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].serverKicks.ToString();
			reportKickVoted.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].serverKickVotes.ToString();
			reportBanned.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].serverIPBans.ToString();
			reportBanVoted.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].serverIPBanVotes.ToString();
		}
	}
	
	/***************************************************************************************************/
	
	public void UpdateClanContent()
	{
		profileType = ProfileType.Clan;
		
		UpdateClanRightMenu();
		
		if(playerIsGuest)
		{
			clanRank.text = string.Empty;
			clanGameServersRank.text = string.Empty;
			clanVoiceServersRank.text = string.Empty;
		}
		else
		{
			// Shows the three numeric ranks that UpdateClanRightMenu compares against your own.
			clanRank.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanRank.ToString();
			clanGameServersRank.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanGameServersRank.ToString();
			clanVoiceServersRank.text = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanVoiceServersRank.ToString();
		}
	}
	
	/***************************************************************************************************/

	public void UpdateName()
	{
		string displayName = string.Empty;
		
		if(playerIsGuest)
		{
			// A guest has no stored name, so the raw profile ID is shown and the clan line is
			// cleared.
			displayName = GameManagerMenu.thisInstance.netPlayerProfileID;
			playerClanName.text = string.Empty;
		}
		else
		{
			displayName = GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerName;
			// Every case-sensitive occurrence of "simple" and then of "kong" is removed; e.g.
			// "simpleBob" shows as "Bob".
			displayName = displayName.Replace("simple",string.Empty);
			displayName = displayName.Replace("kong",string.Empty);
			
			// Built as "[ tag ] name"; e.g. tag ABC and clan Wolves give "[ ABC ] Wolves".
			playerClanName.text = "[ "+GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanTag+" ] "+GameManager.extendedPlayerProfiles[GameManagerMenu.thisInstance.netPlayerProfileID].playerClanName;
		}

		playerName.text = displayName;
	}
	
	/***************************************************************************************************/
	
	public void UpdateSubMenu()
	{
		// Guests see no sub-menu at all. Registered users see it, with the Clan tab hidden only
		// when the viewed player is a guest.
		if(yourAreGuest)
		{
			ShowGameObject(ref subMenuParent,false);
		}
		else
		{
			ShowGameObject(ref subMenuParent,true);
			
			if(playerIsGuest)
			{
				ShowGameObject(ref clanUIToggleParent,false);
			}
			else
			{
				ShowGameObject(ref clanUIToggleParent,true);
			}
		}
	}
	
	/***************************************************************************************************/
	
	public void CheckGuests()
	{
		// The viewed player counts as a guest when the ID has the case-sensitive "Guest" prefix or
		// when no extended profile is loaded for it.
		if(GameManagerMenu.thisInstance.netPlayerProfileID.StartsWith("Guest") 
		|| !GameManager.extendedPlayerProfiles.ContainsKey(GameManagerMenu.thisInstance.netPlayerProfileID))
		{
			playerIsGuest = true;
		}
		else
		{
			playerIsGuest = false;
		}
		
		// Your own guest status checks only the prefix, not the profile dictionary.
		if(GameManager.yourPlayerID.StartsWith("Guest"))
		{
			yourAreGuest = true;
		}
		else
		{
			yourAreGuest = false;
		}
	}
	
	/***************************************************************************************************/
	
	// hide and un-hide without removing from tween screen
	public void ShowGameObject(ref GameObject passedSubMenu, bool showUIElement)
	{
		// Showing puts the object at the local origin, and hiding moves it to local x = -1000. The
		// object stays active either way, and any other local position it had is replaced.
		if(showUIElement)
		{
			passedSubMenu.transform.localPosition = new Vector3(0f,0f,0f);
			passedSubMenu.transform.localPosition = new Vector3(0f,0f,0f);
			passedSubMenu.transform.localPosition = new Vector3(0f,0f,0f);
		}
		else
		{
			passedSubMenu.transform.localPosition = new Vector3(-1000f,0f,0f);
			passedSubMenu.transform.localPosition = new Vector3(-1000f,0f,0f);
			passedSubMenu.transform.localPosition = new Vector3(-1000f,0f,0f);
		}
	}
	
	/***************************************************************************************************/
	
	// hide and un-hide
	public void SetActiveElement(ref GameObject passedElement, bool showUIElement)
	{
		// Compares with activeInHierarchy, not activeSelf. Under an inactive parent, a request to
		// hide is skipped even if the object itself is active, and a request to show always calls
		// SetActive(true).
		if(passedElement.activeInHierarchy!=showUIElement)
		{
			passedElement.SetActive(showUIElement);
		}
	}
}

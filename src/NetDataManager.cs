/*
 * Loads a player's stored record from PlayerIO BigDB and copies it into
 * GameManager.extendedPlayerProfiles, and also converts between XP and level. GetPlayerProfile
 * only starts the load. The profile is filled later inside the callback, which then refreshes the
 * profile screen if that screen is on display. Awake publishes the component through the static
 * instance field.
 */
using System;
using PlayerIOClient;
using UnityEngine;

public class NetDataManager : MonoBehaviour
{
	public static NetDataManager instance;
    private void Awake()
    {
	    instance = this;
    }

	public void GetPlayerProfile(string passedPlayerID)
	{		
			// Loads the object keyed by passedPlayerID from the PlayerObjects table through the
			// current login client, which must already exist because it is dereferenced here. The
			// caller gets nothing back, since the work happens in the callback once the load
			// completes.
			GameManager.instance.pioCurrentLoginClient.BigDB.Load("PlayerObjects", passedPlayerID, delegate(DatabaseObject result) {					
				
				// A null result leaves the profile dictionary and the screen untouched.
				if (result != null)
				{
					// An existing entry is reused, so values from an earlier load remain for any
					// key missing from this record.
					if(!GameManager.extendedPlayerProfiles.ContainsKey(passedPlayerID))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID] = new PlayerProfile();
					}
					
					GameManager.extendedPlayerProfiles[passedPlayerID].playerID = passedPlayerID;
					// playerName is set to the id itself, not to a name read from the record.
					GameManager.extendedPlayerProfiles[passedPlayerID].playerName = passedPlayerID;
					
					// Guest status comes only from the id prefix. StartsWith is case-sensitive
					// here, so an id beginning "Guest" counts but one beginning "guest" does not.
					if(GameManager.extendedPlayerProfiles[passedPlayerID].playerID.StartsWith("Guest"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerIsAGuest = true;	
					}
					else
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerIsAGuest = false;	
					}
					
					if (result.Contains("InviteClanID"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerInviteClanID = result.GetString("InviteClanID");
					}
					
					if (result.Contains("InviteClanName"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerInviteClanName = result.GetString("InviteClanName");
					}

					if (result.Contains("ApplicationClanID"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerApplicationClanID = result.GetString("ApplicationClanID");
					}

					if (result.Contains("ClanID"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanID = result.GetString("ClanID");
					}

					if (result.Contains("ClanRank"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanRank = result.GetInt("ClanRank");
					}
					
					if (result.Contains("ClanGameServersRank"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanGameServersRank =
							result.GetInt("ClanGameServersRank");
					}
					
					if (result.Contains("ClanVoiceServersRank"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanVoiceServersRank =
							result.GetInt("ClanVoiceServersRank");
					}

					if (result.Contains("ClanName"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanName = result.GetString("ClanName");
					}

					if (result.Contains("ClanTag"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanTag = result.GetString("ClanTag");
					}
					
					if (result.Contains("ClanCreator"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerClanCreator = result.GetString("ClanCreator");
					}

					if (result.Contains("ProfileDescription"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].playerProfileDescription = result.GetString("ProfileDescription");
					}

					if (result.Contains("XP")){
						GameManager.extendedPlayerProfiles[passedPlayerID].XP = result.GetInt("XP");
					}

					// Level is never read from the record. It is recomputed from the stored XP
					// through ConvertXPToLevel.
					if (result.Contains("XP")){
						GameManager.extendedPlayerProfiles[passedPlayerID].level = ConvertXPToLevel(result.GetInt("XP"));
					}

					if (result.Contains("TotalNPCKills")){
						GameManager.extendedPlayerProfiles[passedPlayerID].totalNPCKills = result.GetInt("TotalNPCKills");
					}

					if (result.Contains("TotalKills")){
						GameManager.extendedPlayerProfiles[passedPlayerID].totalKills = result.GetInt("TotalKills");
					}

					if (result.Contains("TotalDeaths")){
						GameManager.extendedPlayerProfiles[passedPlayerID].totalDeaths = result.GetInt("TotalDeaths");
					}

					if (result.Contains("ServerKicks")){
						GameManager.extendedPlayerProfiles[passedPlayerID].serverKicks = result.GetInt("ServerKicks");
					}

					if (result.Contains("ServerKickVotes")){
						GameManager.extendedPlayerProfiles[passedPlayerID].serverKickVotes = result.GetInt("ServerKickVotes");
					}

					if (result.Contains("ServerIPBans")){
						GameManager.extendedPlayerProfiles[passedPlayerID].serverIPBans = result.GetInt("ServerIPBans");
					}

					if (result.Contains("ServerIPBanVotes")){
						GameManager.extendedPlayerProfiles[passedPlayerID].serverIPBanVotes = result.GetInt("ServerIPBanVotes");
					}

					if (result.Contains("LanguageFlags"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].languageFlags = result.GetInt("LanguageFlags");
					}

					if (result.Contains("HackingFlags"))
					{
						GameManager.extendedPlayerProfiles[passedPlayerID].hackingFlags = result.GetInt("HackingFlags");
					}

					if (result.Contains("CurrentCharacter")){
						GameManager.extendedPlayerProfiles[passedPlayerID].currentCharacter = result.GetLong("CurrentCharacter");
					}

					if (result.Contains("CurrentColor")){
						GameManager.extendedPlayerProfiles[passedPlayerID].currentColor = ColorUtils.HexToColor(result.GetString("CurrentColor"));
					}
					
					// showProfiles is set on every non-null load. UpdateAll runs only when the
					// menu shows the net player profile screen.
					GameManager.showProfiles = true;
					if (GameManagerMenu.thisInstance.displayScreenType ==
					    GameManagerMenu.DisplayScreenTypes.NetPlayerProfile)
					{
						PlayerProfileManager.instance.UpdateAll();
					}	
				}
			});
	}
			
		
	public void UpdateMyUserInfo(){
	}	


	/// <summary>
	/// Level is one tenth of the square root of XP, truncated, plus one. For example, 0 XP gives
	/// level 1. 399 XP gives 0.1 × 19.97 = 1.99, truncated to 1, so level 2. 400 XP gives 0.1 × 20
	/// = 2, so level 3.
	/// </summary>
	public int ConvertXPToLevel(int passedXP)
	{
		return ((int)(0.1*Mathf.Sqrt(passedXP))+1);
	}

	/// <summary>
	/// Returns the XP at which a level begins, which is ((level − 1) × 10) squared. Level 3 needs
	/// (2 × 10)² = 400 and level 1 needs 0, matching ConvertXPToLevel's thresholds.
	/// </summary>
	public int ConvertLevelToXP(int passedLevel)
	{
		return ((passedLevel-1)*10)*((passedLevel-1)*10);
	}
	
}

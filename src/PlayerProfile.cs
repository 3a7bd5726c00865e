using UnityEngine;

/// <summary>
/// What the game knows of one player: name and clan, stats, moderation counts and flags, and
/// score in the current room. Strings start empty; the character starts as the catalogue's
/// default (10) in white.
/// </summary>
public class PlayerProfile
{
	// Identity and clan
	public string playerID = string.Empty;
	public string playerName = string.Empty;
	public string playerProfileDescription = string.Empty;
	public bool playerIsAGuest;
	public string playerClanID = string.Empty;
	public string playerClanTag = string.Empty;
	public string playerClanName = string.Empty;
	public string playerClanCreator = string.Empty;
	public int playerClanRank;
	public int playerClanGameServersRank;
	public int playerClanVoiceServersRank;
	public string playerApplicationClanID = string.Empty;
	public string playerInviteClanID = string.Empty;
	public string playerInviteClanName = string.Empty;

	// Character
	public long currentCharacter = 10;
	public Color currentColor = Color.white;

	// Stats
	public int level;
	public int XP;
	public int totalKills;
	public int totalDeaths;
	public int totalNPCKills;

	// Moderation counts
	public int hackingFlags;
	public int languageFlags;
	public int serverKicks;
	public int serverKickVotes;
	public int serverIPBans;
	public int serverIPBanVotes;

	// What the local player has already reported or voted against this player
	public bool reportLanguage;
	public bool reportHacking;
	public bool voteServerKick;
	public bool voteServerIPBan;

	// Current room
	public bool isInThisGame;
	public int teamID;
	public int kills;
	public int deaths;
}

/// <summary>
/// Short string codes, each naming one kind of network message: map favourites, map editing, clans,
/// gameplay server messages, movement and chat, characters and currency, alerts and friends. Every
/// value in the class is distinct under ordinal string comparison. That includes the lowercase
/// single letters "a" to "i", which differ from the uppercase ones. A new code has to be checked
/// against the whole class, not just its own group, because the groups share letter ranges.
/// </summary>
public class NetKeys {

	//Maps------------------------------------------------
	public const string AddMapFavorite				= "M1";
	public const string DeleteMapFavorite			= "M2";
	public const string UpdateMapFavoritesList		= "M3";
	//----------------------------------------------------

	//Map Editor--------------------------
	public const string SaveMapScreenShot					= "17";
	/// <summary>
	/// The map-editor codes count down from "17" to "10", then use "7" to "9" and lowercase
	/// letters. They do not clash with "0" to "4" used by Move through Chat.
	/// </summary>
	public const string LoadMap								= "16";
	public const string SetMap								= "15";
	public const string SaveMap								= "14";
	public const string RequestDeleteCurrentMap				= "13";
	public const string ShutdownServer						= "12";
	public const string RequestPickUpKey					= "11";
	public const string RequestOpenDoor						= "10";
	/// <summary>
	/// Most of these Request codes have a same-named counterpart without the Request prefix further
	/// down, carrying a different code. For example, RequestUpdateMapObjectPosition is "a" while
	/// UpdateMapObjectPosition is "AX".
	/// </summary>
	public const string RequestUpdateMapObjectName			= "7";
	public const string RequestUpdateAllowEveryoneToEdit	= "8";
	public const string RequestUpdateMapObjectIsLocked		= "9";
	public const string RequestUpdateMapObjectPosition		= "a";
	public const string RequestUpdateMapObjectRotation		= "b";
	public const string RequestUpdateMapObjectScale			= "c";
	/// <summary>
	/// "i" sits out of sequence after "c"; the letters "d" to "h" are taken by the lines below.
	/// </summary>
	public const string RequestUpdateMapObjectColor			= "i";
	public const string RequestSetMapObjectHasRoofAccess	= "d";
	public const string RequestSetMapObjectSubObjects		= "e";
	public const string RequestAddMapObject					= "f";
	public const string RequestAddMapObjectDetailed			= "g";
	public const string RequestRemoveMapObject				= "h";
	//------------------------------------

	//Clans------------------------------------------------
	public const string RequestClanProfile			= "ZA";
	/// <summary>
	/// Clan codes run "ZA" to "ZZ" and then continue at "XA". They stay distinct from the single
	/// "Z" used by ApplyDamageToMob100.
	/// </summary>
	public const string RequestClanProfileByName	= "ZB";
	public const string ApplyToClanByName			= "ZC";
	public const string ApplyToClan					= "ZD";
	public const string RequestClanApplications		= "ZE";
	public const string RequestClanListByLargest	= "ZF";
	public const string RequestClanListByAlphabet	= "ZG";
	public const string ClanPromote					= "ZH";
	public const string ClanDemote					= "ZI";
	public const string ClanGameServersPromote		= "ZJ";
	public const string ClanGameServersDemote		= "ZK";
	public const string ClanVoiceServersPromote		= "ZL";
	public const string ClanVoiceServersDemote		= "ZM";
	public const string RequestClanMembersListComplete	= "ZN";
	public const string RequestClanMembersListOffline	= "ZO";
	public const string RequestClanMembersListOnline	= "ZP";
	public const string RequestYourClanMembersListComplete	= "ZQ";
	public const string RequestYourClanMembersListOffline	= "ZR";
	public const string RequestYourClanMembersListOnline	= "ZS";
	public const string RequestExtendedPlayerProfile		= "ZT";
	

	public const string AcceptClanApplication		= "ZU";
	public const string DenyClanApplication			= "ZV";
	public const string AcceptInviteToClan			= "ZW";
	public const string KickFromClan				= "ZX";
	public const string InviteToClan				= "ZY";
	public const string CreateClan					= "ZZ";
	/// <summary>
	/// Once the "Z" prefix reaches "ZZ", clan codes continue with the "X" prefix from here.
	/// </summary>
	public const string LeaveClan					= "XA";

	public const string ClanMembersListOnline		= "XB";
	public const string ClanMembersListOffline		= "XC";
	public const string ClanListTotalMembers		= "XD";
	public const string ClanList					= "XE";
	public const string ClanApplications			= "XF";

	//---------------------------------------------------------




	

 

	//server messages--------------------------
	
	public const string PingRequest						= "J";	
	/// <summary>
	/// Single uppercase letters "J" to "Z" are used here; the two-letter codes that follow begin
	/// with "AA".
	/// </summary>
	public const string KilledMob						= "K";
	public const string WithDrawVirtualBalance			= "L";	
	public const string CollectWeapon					= "M";
	public const string BuyWeapon						= "N";	
	public const string SwitchPlayerTeam				= "O";	
	public const string IWasKilledByZombie				= "P";
	public const string PlayerHasRespawned				= "Q";
	public const string SetCurrentWeaponTypeToUse		= "R";
	public const string RequestItemPickup				= "S";
	public const string RequestItemType					= "T";
	public const string RequestPlayerPosition			= "U";
	public const string ApplyDamageToNetworkPlayer		= "V";
	public const string ApplyDamageToNetworkPlayerHS	= "W";
	public const string ApplyDamageFromNPC				= "X";
	public const string ApplyDamageToMob				= "Y";
	public const string ApplyDamageToMob100				= "Z";


	/// <summary>
	/// Codes run "AA" to "AZ" and then "BA" to "BZ" across this block, and the block ends with
	/// UpdateMapObjectColor.
	/// </summary>
	public const string AddVirtualBalance				= "AA";	
	public const string SetVehicleType					= "AB";
	public const string RequestHelicopter				= "AC";
	public const string ExitVehicle						= "AD";	
	public const string CapturePointState				= "AE";
	public const string AdminServerKick					= "AF";
	public const string VoteServerKick					= "AG";
	public const string AdminServerIPBan				= "AH";
	public const string VoteServerIPBan					= "AI";
	public const string ReportLanguage					= "AJ";
	public const string ReportHacking					= "AK";
	public const string ChangeGroup						= "AL";
	public const string PrivateMessage					= "AM";
	public const string CapturePointsUpdate				= "AN";
	public const string YourPlayerXP					= "AO";
	public const string YourPlayerID					= "AP";
	
	public const string YourPlayerBalance				= "AQ";


	public const string YourPing						= "AR";	
	public const string VehicleReset					= "AS";	
	public const string VehicleLeft						= "AT";	
	public const string VehicleEntered					= "AU";	
	public const string UpdateMapObjectScale			= "AV";	
	public const string UpdateMapObjectRotation			= "AW";	
	public const string UpdateMapObjectPosition			= "AX";	
	public const string UpdateMapObjectName				= "AY";	
	public const string UpdateMapObjectIsLocked			= "AZ";	
	public const string UpdateAllowEveryoneToEdit		= "BA";	
	public const string SetYourPlayerHealth				= "BB";	
	public const string SetPlayerShootDistance			= "BC";	
	public const string SetPlayerSeeDistance			= "BD";	
	public const string SetNetworkPlayerVehicleType		= "BE";	
	public const string SetMapObjectSubObjects			= "BF";
	public const string SetMapObjectHasRoofAccess			= "BG";	
	public const string SetItemTypeWeapon				= "BH";	
	public const string SetItemType						= "BI";	
	public const string SetItemPickUp					= "BJ";	
	public const string SetIsEditorServer				= "BK";	
	public const string SetAlliedOutpostSafeDistance	= "BL";	
	public const string ServersSettings					= "BM";
	public const string ServerEventMessage				= "BN";
	public const string RequestNetPlayerProfile			= "BO";

	public const string RemoveMapObject					= "BP";	
	public const string PlayerWasKilled					= "BQ";	
	public const string PlayerLeft						= "BR";	
	public const string PlayerJoined					= "BS";	
	public const string GameEnded					= "BT";	
	public const string ForcedDisconnect				= "BU";	
	public const string ExtendedPlayerProfile			= "BV";																					
	public const string ClearMap						= "BW";
	public const string ClanProfile						= "BX";
	public const string ClanInvite						= "BY";
	public const string AddMapObject					= "BZ";						
	/// <summary>
	/// "FA" falls outside the "A" and "B" runs; no other code in the class uses the "F" prefix.
	/// </summary>
	public const string UpdateMapObjectColor			= "FA";
	

	/// <summary>
	/// The five shortest codes are the digits "0" to "4".
	/// </summary>
	public const string Move							= "0";
	public const string MoveShort						= "1";
	public const string ShootingUpdate					= "2";
	public const string VoiceChat						= "3";
	public const string Chat							= "4";

	public const string SetCharacterModel				= "CA";
	public const string SaveCharacterModel				= "CB";
	public const string RequestCurrentCharacterModel	= "CC";
	public const string BuyCharacter					= "CD";
	public const string YourPremiumBalance				= "CE";
	public const string YourVirtualBalance				= "CF";
	public const string BuyPremiumCurrency				= "CG";

	/// <summary>
	/// "DA" matches DBKeys.PlayerDisableAds in value, but the two belong to different classes and
	/// key spaces.
	/// </summary>
	public const string SetDisableAds					= "DA";
	public const string VideoRewardComplete				= "DB";
	public const string GeneralPopUpMessage				= "DC";
	public const string UpdateAllCircles				= "DD";
	public const string ResetAllCircles					= "DE";
	public const string BattleRoyaleGameEnded			= "DF";
	public const string MiddleAlertMessage				= "DG";
	public const string ResetScores						= "DH";
	public const string ForceReDeploy					= "DI";
	public const string ShrinkSafeAreaCircle			= "DJ";


	/// <summary>
	/// Friend codes use the "E" prefix, which no other code here shares.
	/// </summary>
	public const string AddFriend						= "EA";
	public const string DeleteFriend					= "EB";
	public const string UpdateFriend					= "EC";
	public const string UpdateFriendsList				= "ED";
}

/// <summary>
/// String constants used as short field names for stored records: maps, favourites, map objects,
/// store items, player data, currency purchases and friends. Letters repeat across groups, with "I"
/// serving as the ID key for maps, map objects, items, currency and friends. A key therefore names
/// a field only together with the kind of record it is read from or written to. The groups are
/// ordinary constants and carry no checks, so mixing keys from two groups in one record is not
/// caught at compile time.
/// </summary>
public class DBKeys {

	public const string MapID				= "I";
	public const string MapCreator			= "U";
	public const string MapName				= "N";
	public const string MapGameMode			= "M";
	public const string MapBuilderVersion	= "V";
	public const string MapIsPublic			= "P";
	public const string MapCreationDate		= "D";	
	public const string MapUpdateDate		= "E";	
	public const string MapUseCount			= "C";	
	public const string MapObjects 			= "O";
	/// <summary>
	/// Shares "D" with MapCreationDate, so these two keys cannot both be stored in one object
	/// without one value overwriting the other.
	/// </summary>
	public const string MapScreenShotData = "D";

	/// <summary>
	/// "O" here is also MapObjects, ItemOwner, CurrencyOwner and FriendOwnerID, which is fine only
	/// while favourite records stay separate from those records.
	/// </summary>
	public const string FavoriteOwner		= "O";
	public const string FavoriteID			= "F";
	public const string FavoriteTotal		= "T";

	public const string MapObjectID = "I";
	public const string MapObjectName = "N";
	public const string MapObjectType = "T";
	public const string MapObjectIsLocked = "L";
	public const string MapObjectStackCount = "S";
	public const string MapObjectRoofAccess = "R";
	public const string MapObjectColor1 = "F";
	/// <summary>
	/// Position and rotation use six distinct letters, so one map object can hold all three axes of
	/// each without overlap.
	/// </summary>
	public const string PosX = "X";
	public const string PosY = "Y";
	public const string PosZ = "Z";
	public const string RotX = "U";
	public const string RotY = "V";
	public const string RotZ = "W";

	public const string ItemID = "I";
	public const string ItemTypeID = "T";
	public const string ItemPremiumCost = "P";
	public const string ItemVirtualCost = "V";
	public const string ItemPremiumOriginalCost = "A";
	public const string ItemVirtualOriginalCost = "B";
	public const string ItemEnabled = "E";
	public const string ItemIsFree = "F";
	public const string ItemDateTime = "D";
	public const string ItemOwner = "O";

	/// <summary>
	/// Player keys are two or three letters, unlike the single letters used by most other groups.
	/// </summary>
	public const string PlayerDisableAds = "DA";
	public const string PlayerPremiumBalance = "PB";
	public const string PlayerTotalPurchasedPremium = "TPP";
	public const string PlayerTotalCollectedPremium = "TCP";
	public const string PlayerAllowBuyingPremium = "ABP";
	public const string PlayerFriendsTotal = "FT";

	
	public const string CurrencyID = "I";
	public const string CurrencyTypeID = "T";
	public const string CurrencyAmount = "A";
	public const string CurrencyBonusAmount = "B";
	public const string CurrencyStoreTypeID = "S";
	public const string CurrencyStorePurchaseID = "P";
	public const string CurrencyStoreReceipt = "R";
	public const string CurrencyStoreSignature = "Q";
	public const string CurrencyDateTime = "D";
	public const string CurrencyOwner = "O";
	public const string CurrencyCost = "C";
	public const string CurrencyEnabled = "E";
	/// <summary>
	/// Two-letter keys here sit beside single-letter ones in the same group and still differ from
	/// all of them.
	/// </summary>
	public const string CurrencyProductID = "PID";
	public const string CurrencyOriginalAmount = "OA";


	public const string FriendID = "I";
	public const string FriendOwnerID = "O";
	public const string FriendPlayerID = "P";
	public const string FriendIsOnline = "L";
	public const string FriendIsInGame = "M";
	public const string FriendStatus = "S";
	public const string FriendStatusOnline = "Y";
	public const string FriendStatusInGame = "G";
	public const string FriendStatusOffline = "N";
	public const string FriendGameRoomID = "R";
	public const string FriendUpdateDateTime = "D";
	public const string FriendCurrentApp = "A";
	/// <summary>
	/// These four values are the digit or letter codes themselves; the names tie them to
	/// FriendCurrentApp, though that link is not enforced by the code.
	/// </summary>
	public const string NoApp = "0";
	public const string ZombieOpsOnlineApp = "Z";
	public const string FutureOpsOnlineApp = "F";
	public const string SoldierOpsOnlineApp = "S";
}

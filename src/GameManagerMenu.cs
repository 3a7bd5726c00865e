using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;
using PlayerIOClient;

/// <summary>
/// Holds the menu state: which screen shows, what the player typed into the account forms and what
/// a server or room creation will send. Setting displayScreenType redraws the menu.
/// </summary>
public class GameManagerMenu : MonoBehaviour
{
	public static GameManagerMenu thisInstance;

	public enum DisplayScreenTypes
	{
		None, Audio, BuilderServerCreatorMaps, BuilderServerCreatorOptions, BuilderServerList, ChatroomScreen,
		ClanApplications, ClanCreator, ClanList, ClanMemberList, ClanMenu, ClanProfile, Controls, CustomizeCharacter,
		CustomizeWeapon, Deploy, ExitConfirm, FinalScoreboard, FriendList, GraphicsOptions, Inventory,
		JoinRoomProcessingScreen, LoadingMainAssetsProcessingScreen, LoadingMapProcessingScreen, LoginProcessingScreen,
		LoginScreen, NetPlayerProfile, PasswordRecoveryScreen, PremiumCurrency, PurchaseHistory, RegisterScreen,
		RequestPlayerProfileProcessingScreen, ServerCreatorMaps, ServerCreatorOptions, ServerList, SettingsMenu,
		SocialMenu, VoiceMenu, VoiceServerCreatorOptions, VoiceServerList, WinScreen, instance_BUILDER
	}

	// When set, the program quits as soon as the quit interstitial is dismissed or fails to load.
	public static bool forceCloseAfterAd = false;

	DisplayScreenTypes _displayScreenType = DisplayScreenTypes.LoginScreen;

	/// <summary>
	/// Stores the screen and redraws the menu for it. On a builder server, leaving the menu goes
	/// back to the builder, where objects can be placed.
	/// </summary>
	public DisplayScreenTypes displayScreenType
	{
		get { return _displayScreenType; }
		set
		{
			_displayScreenType = value == DisplayScreenTypes.None && GameManager.isEditorServer ? DisplayScreenTypes.instance_BUILDER : value;
			MenuManager.instance.UpdateScreen();
		}
	}

	[System.NonSerialized]
	public RoomInfo[] roomInfoList;
	[System.NonSerialized]
	public Dictionary<string, string> roomDataToSend = new Dictionary<string, string>();

	[System.NonSerialized]
	public string netPlayerProfileID = string.Empty;
	[System.NonSerialized]
	public string loginTitleMessage = string.Empty;
	[System.NonSerialized]
	public string processingMessageProgress = string.Empty;

	[System.NonSerialized]
	public string usernameInputField = string.Empty;
	[System.NonSerialized]
	public string passwordInputField = string.Empty;
	[System.NonSerialized]
	public string emailInputField = string.Empty;
	[System.NonSerialized]
	public bool autoLogin = false;
	[System.NonSerialized]
	public bool saveUserName = false;

	[System.NonSerialized]
	public string selectedMapID = string.Empty;
	[System.NonSerialized]
	public string selectedSceneName = string.Empty;
	[System.NonSerialized]
	public GameManager.GameModeTypes selectedGameMode;
	[System.NonSerialized]
	public int maxPlayersToSend;
	[System.NonSerialized]
	public bool belongsToCreatorsClan = false;
	[System.NonSerialized]
	public bool showButtons = true;

	public string team1TitleMessage = "Team 1";
	public string team2TitleMessage = "Team 2";

	// A map's scene loads behind the loading screen, which shows its percentage.
	public bool showProcessingMessageProgress
	{
		get { return _displayScreenType == DisplayScreenTypes.LoadingMapProcessingScreen; }
	}

	// The loading screen shows the title it was given; LoadingController adds the percentage.
	public string processingMessage
	{
		get { return loginTitleMessage; }
	}

	void Awake()
	{
		thisInstance = this;
	}

	void OnEnable()
	{
		Chartboost.didDismissInterstitial += QuitAfterAd;
		Chartboost.didFailToLoadInterstitial += QuitAfterFailedAd;
	}

	void OnDisable()
	{
		Chartboost.didDismissInterstitial -= QuitAfterAd;
		Chartboost.didFailToLoadInterstitial -= QuitAfterFailedAd;
	}

	void QuitAfterAd(CBLocation location)
	{
		if (forceCloseAfterAd && location == CBLocation.Quit)
		{
			Application.Quit();
		}
	}

	void QuitAfterFailedAd(CBLocation location, CBImpressionError error)
	{
		QuitAfterAd(location);
	}

	/// <summary>
	/// Most kills first.
	/// </summary>
	public static int SortByKills(PlayerProfile a, PlayerProfile b)
	{
		return b.kills.CompareTo(a.kills);
	}
}

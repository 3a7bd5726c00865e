/*
 * Holds public handlers, reached through the static instance set in Awake, that switch the menu by
 * writing a screen value into GameManagerMenu.thisInstance.displayScreenType. Several handlers do
 * set-up around that write: social, voice and clan screens call
 * SocialManager.instance.LoadVoicePrefab first, server and voice list screens ask GameManager for
 * a fresh room list, and the map pickers refresh MapListManager. Every handler indexes those
 * singletons directly, so each one must already exist when a handler runs.
 */
using UnityEngine;
using ChartboostSDK;
using PlayerIOClient;

public class MenuTargets : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared here, so if a second MenuTargets wakes, the static points at
    /// the newest one.
    /// </summary>
    public static MenuTargets instance;

    void Awake()
    {
        instance = this;
    }

    public void ClosePopUp()
    {
        MenuManager.instance.ShowPopUp(false);
    }

    /// <summary>
    /// Shows the login choices and the account panel before switching to the login screen; Register
    /// and PasswordRecovery open the same account panel but skip the login choices.
    /// </summary>
    public void Login()
    {
        LoginManager.instance.ShowLoginOptions();
        MenuManager.instance.ShowAccount(true);
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoginScreen;
    }

    public void Register()
    {
        MenuManager.instance.ShowAccount(true);
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.RegisterScreen;
    }

    public void PasswordRecovery()
    {
        MenuManager.instance.ShowAccount(true);
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.PasswordRecoveryScreen;
    }


    /// <summary>
    /// Loads the voice prefab before switching, as the other social, voice and clan handlers below
    /// also do.
    /// </summary>
    public void FriendsList()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.FriendList;
    }

    public void SocialMenu()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.SocialMenu;
    }

    public void Deploy()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
    }

    public void NetPlayerProfile()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
    }

    public void FinalScoreboard()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.FinalScoreboard;
    }

    /// <summary>
    /// Besides switching to the exit confirmation, asks Chartboost to cache an interstitial for the
    /// Quit location, so it is fetched before the user confirms.
    /// </summary>
    public void ExitConfirm()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ExitConfirm;
        Chartboost.cacheInterstitial(CBLocation.Quit);
    }

    public void ChatroomScreen()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ChatroomScreen;
    }

    public void WinScreen()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.WinScreen;
    }

    public void GraphicsOptions()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.GraphicsOptions;
    }

    public void Controls()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Controls;
    }

    public void Audio()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Audio;
    }

    /// <summary>
    /// Clears the server list buttons before GameManager.ListRooms asks for rooms, so buttons from
    /// an earlier listing are removed before the new listing is requested.
    /// </summary>
    public void ServerList()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerList;
        GameServerList.instance.ClearList();
        GameManager.instance.ListRooms();
    }

    /// <summary>
    /// Fills the map picker from the standard map list when the current game type is
    /// ZombieOpsOnline, and from the top custom maps for every other game type.
    /// </summary>
    public void ServerCreatorMaps()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps;
        if (GameManager._currentGameType == GameManager.GameTypes.ZombieOpsOnline)
        {
            MapListManager.instance.UpdateStandardMapList();
        }
        else
        {
            MapListManager.instance.UpdateCustomMapListTopMaps();
        }
    }

    public void ServerCreatorOptions()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorOptions;
    }

    /// <summary>
    /// Same order as ServerList but for editor rooms: switch screen, clear the shared
    /// GameServerList, then request the listing with ListEditorRooms.
    /// </summary>
    public void BuilderServerList()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.BuilderServerList;
        GameServerList.instance.ClearList();
        GameManager.instance.ListEditorRooms();
    }

    /// <summary>
    /// The builder map picker always uses the standard map list, whatever the current game type.
    /// </summary>
    public void BuilderServerCreatorMaps()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps;
        MapListManager.instance.UpdateStandardMapList();
    }

    public void BuilderServerCreatorOptions()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions;
    }

    /// <summary>
    /// Chooses the voice screen from GameManager.joinedVoiceRoom: a player already in a voice room
    /// goes to VoiceMenu with the menu buttons hidden, otherwise to the voice server list with a
    /// fresh ListVoiceRooms request, as VoiceServerList below does.
    /// </summary>
    public void VoiceSelectCurrent()
    {
        SocialManager.instance.LoadVoicePrefab();
        if (GameManager.joinedVoiceRoom)
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.VoiceMenu;
            GameManagerMenu.thisInstance.showButtons = false;
        }
        else
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.VoiceServerList;
            GameManager.instance.ListVoiceRooms();
        }
    }

    public void VoiceMenu()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.VoiceMenu;
    }

    public void VoiceServerList()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.VoiceServerList;
        GameManager.instance.ListVoiceRooms();
    }

    public void VoiceServerCreatorOptions()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.VoiceServerCreatorOptions;
    }

    /// <summary>
    /// The three processing screens below only switch the display value and start no work of their
    /// own.
    /// </summary>
    public void LoadingMapProcessingScreen()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoadingMapProcessingScreen;
    }

    public void LoadingMainAssetsProcessingScreen()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoadingMainAssetsProcessingScreen;
    }

    public void JoinRoomProcessingScreen()
    {
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.JoinRoomProcessingScreen;
    }

    /// <summary>
    /// Requests the player's extended profile every time, but the clan member list only when
    /// yourClanID is not empty, so a player with no clan ID sends only the profile request; then
    /// shows the clan menu with the menu buttons hidden.
    /// </summary>
    public void ClanMenu()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManager.instance.RequestExtendedPlayerProfile(GameManager.yourPlayerID);
        if (GameManager.yourClanID != string.Empty)
        {
            GameManager.instance.RequestClanMembersListOnline(GameManager.yourClanID);
        }
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanMenu;
        GameManagerMenu.thisInstance.showButtons = false;
    }

    public void ClanCreator()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanCreator;
    }

    public void ClanList()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanList;
    }

    public void ClanApplications()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanApplications;
    }

    public void ClanMemberList()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanMemberList;
    }

    public void ClanProfile()
    {
        SocialManager.instance.LoadVoicePrefab();
        GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ClanProfile;
    }
}

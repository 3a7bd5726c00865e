/*
 * Drives the create-server flow. SelectMap records a chosen entry from MapListObjects, switches to
 * the options screen and fills the preview through SetSelectedMapOptions; the increase and
 * decrease methods step through that map's allowed player counts; CreateServer packs the choices
 * into GameManagerMenu.roomDataToSend and starts the scene load. The selected fields are the state
 * these steps share, so SelectMap must run before the others. Builder and normal menus share the
 * code, told apart by UIUtils.IsMapBuilderUI when selecting and by the current screen type when
 * creating.
 */
using UnityEngine;

public class ServerCreatorManager : MonoBehaviour {

	public static ServerCreatorManager instance;
	
	/// <summary>
	/// Key into MapListObjects.instance.mapListObjectsByID of the chosen entry; every later read of
	/// map data goes through it.
	/// </summary>
	[System.NonSerialized]
	public long selectedMapListObjectID;
	[System.NonSerialized]
	public long selectedMapID;
	[System.NonSerialized]
	public long selectedCustomMapID;
	
	/// <summary>
	/// Index into the chosen map's availableMaxPlayersList, not a player count; e.g. index 1 of a
	/// list 8, 16, 24 means 16 players.
	/// </summary>
	[System.NonSerialized]
	public int selectedMaxPlayersListID;
	
	public UIInput servernameField;
	public UIToggle isClanServerToggle;
	public UILabel maxPlayersValueLabel;
	public GameObject isClanServerParent;
	public ButtonPropertiesServers selectedMapProperties;
	/// <summary>
	/// Screen GoBack returns to; SelectMap sets it to the builder or normal map list so Back leaves
	/// the options screen for the list it came from.
	/// </summary>
	public GameManagerMenu.DisplayScreenTypes backScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps;
	
	void Awake() {
		instance = this;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	public void GoBack() {
		GameManagerMenu.thisInstance.displayScreenType = backScreenType;
	}
	
	public void SelectMap(long passedSelectedMapListObjectID) {
		if(MapListObjects.instance.mapListObjectsByID.ContainsKey(passedSelectedMapListObjectID)) {
			selectedMapListObjectID = passedSelectedMapListObjectID;
			selectedMapID = MapListObjects.instance.mapListObjectsByID[passedSelectedMapListObjectID].mapIDLong;
			selectedCustomMapID = MapListObjects.instance.mapListObjectsByID[passedSelectedMapListObjectID].customMapID;
			// Reset to the first entry because the previous map's index may be out of range for
			// the new map's list.
			selectedMaxPlayersListID = 0;
			
			if(UIUtils.IsMapBuilderUI()) {
				backScreenType = GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps;
			} else {
				backScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps;
			}
			
			if(UIUtils.IsMapBuilderUI()) {
				GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions;
			} else {
				GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ServerCreatorOptions;
			}
			
			SetSelectedMapOptions();
		} else {
			Debug.Log ("MapListObjects.instance.mapListObjectsByID does not contain passedSelectedMapListObjectID = " + passedSelectedMapListObjectID);
		}

	}
	
	public void SetSelectedMapOptions() {
		// Server name, player count and ping are blanked because a map chosen for hosting has no
		// running server yet.
		selectedMapProperties.serverName.text = string.Empty;
		selectedMapProperties.gameMode.text = ColorUtils.GetColoredGameModeText(GameManager.GameModeStringTypes[(int)(MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].gameMode)], MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].gameMode);
		selectedMapProperties.mapName.text = MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].mapName;

		selectedMapProperties.mapImage.spriteName = MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].mapImageName;
		selectedMapProperties.playerCount.text = string.Empty;
		selectedMapProperties.ping.text = string.Empty;
		
		// SelectMap starts selectedMaxPlayersListID at the new map's first entry.
		maxPlayersValueLabel.text = MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].availableMaxPlayersList[selectedMaxPlayersListID].ToString();

		//If the player doesn't have a clan, disable the clan server option
		if(GameManager.yourClanID != string.Empty) {
			isClanServerParent.SetActive(true);
		} else {
			isClanServerParent.SetActive(false);
		}
		
		//If this is a custom map, show the screenshot, and download the screenshot if we haven't already
		if(MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].customMapID != 0) {
			
			//this function handles downloading and screenshot and displaying it
			ScreenshotController.instance.LoadServerCreatorMapScreenshot(MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].customMapID, selectedMapListObjectID);

		} else {
			selectedMapProperties.mapScreenshot.gameObject.SetActive(false);
			selectedMapProperties.mapImage.gameObject.SetActive(true);
		}
	}
	
	public void DecreaseAndUpdateMaxPlayers() {
		// UIUtils moves the index by reference within this map's list, and the label is then
		// refreshed from the new index.
		UIUtils.DecreaseAndUpdateOption(ref selectedMaxPlayersListID, ref MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].availableMaxPlayersList);
		maxPlayersValueLabel.text = MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].availableMaxPlayersList[selectedMaxPlayersListID].ToString();
	}
	
	public void IncreaseAndUpdateMaxPlayers() {
		UIUtils.IncreaseAndUpdateOption(ref selectedMaxPlayersListID, ref MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].availableMaxPlayersList);
		maxPlayersValueLabel.text = MapListObjects.instance.mapListObjectsByID[selectedMapListObjectID].availableMaxPlayersList[selectedMaxPlayersListID].ToString();
	}
	
	public void CreateServer() {
		// The builder flag comes from the current screen, which SelectMap set to
		// BuilderServerCreatorOptions when the builder UI was active.
		if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions) {
			CreateServerSetMap(selectedMapListObjectID, true);
		} else {
			CreateServerSetMap(selectedMapListObjectID, false);
		}
	}
	
	public void CreateServerSetMap(long passedMapListObjectID, bool isMapBuilder) {
	
		// A clan server needs both the toggle and a non-empty clan ID, so a player without a clan
		// never flags one even if the hidden toggle was left on.
		if(isClanServerToggle.value == true && GameManager.yourClanID != string.Empty) {
			GameManagerMenu.thisInstance.belongsToCreatorsClan = true;
		} else {
			GameManagerMenu.thisInstance.belongsToCreatorsClan = false;
		}
	
		GameManagerMenu.thisInstance.selectedMapID = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].mapID;
		GameManager.mapNameToDownload = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].mapID;
		GameManagerMenu.thisInstance.selectedSceneName = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].sceneName;
		GameManagerMenu.thisInstance.selectedGameMode = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].gameMode;
		// selectedMaxPlayersListID indexes the passed entry's list and MapID below comes from
		// selectedMapID, so the passed ID is expected to be the selected map.
		GameManagerMenu.thisInstance.maxPlayersToSend = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].availableMaxPlayersList[selectedMaxPlayersListID];

		//Set RoomData
		GameManagerMenu.thisInstance.roomDataToSend.Clear();
		
		// Every value is a string; ServerManager's list reads MaxPlayers, MapVersionNumber and
		// GameMode back as integers, so the game mode is written as its enum number, e.g. index 2
		// as "2".
		GameManagerMenu.thisInstance.roomDataToSend["MaxPlayers"] = GameManagerMenu.thisInstance.maxPlayersToSend.ToString();
			
		GameManagerMenu.thisInstance.roomDataToSend["MapID"] = selectedMapID.ToString();
		GameManagerMenu.thisInstance.roomDataToSend["MapVersionNumber"] = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].mapVersionNumber.ToString();
		GameManagerMenu.thisInstance.roomDataToSend["MapName"] = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].mapName;
		GameManagerMenu.thisInstance.roomDataToSend["ServerName"] = servernameField.value;
		GameManagerMenu.thisInstance.roomDataToSend["GameMode"] = ((int)GameManagerMenu.thisInstance.selectedGameMode).ToString();
		GameManagerMenu.thisInstance.roomDataToSend["ServerCreator"] = string.Empty;
		GameManagerMenu.thisInstance.roomDataToSend["CurrentPing"] = string.Empty;
		GameManagerMenu.thisInstance.roomDataToSend["MaxPlayersPerRoom"] = "8";
		// bool.ToString writes "True" or "False", and the server list only treats the exact string
		// "True" as a clan server.
		GameManagerMenu.thisInstance.roomDataToSend["BelongsToCreatorsClan"] = GameManagerMenu.thisInstance.belongsToCreatorsClan.ToString();
		
		GameManagerMenu.thisInstance.roomDataToSend["BelongsToClanID"] = "YES";
		GameManagerMenu.thisInstance.roomDataToSend["BelongsToClanName"] = "YES";
		GameManagerMenu.thisInstance.roomDataToSend["BelongsToClanTag"] = "YES";
		
		// C carries the custom map ID, 0 for built-in maps, which the server list parses back as a
		// long.
		GameManagerMenu.thisInstance.roomDataToSend["C"] = MapListObjects.instance.mapListObjectsByID[passedMapListObjectID].customMapID.ToString();
		
		if(isMapBuilder) {
			// isEditorServer is set before the scene load begins, and the load's second argument
			// differs between builder and normal servers.
			GameManager.isEditorServer = true;
			AssetBundleSceneLoader.thisInstance.LoadScene(GameManagerMenu.thisInstance.selectedSceneName, "EditorLoaded");
		} else {
			GameManager.isEditorServer = false;
			AssetBundleSceneLoader.thisInstance.LoadScene(GameManagerMenu.thisInstance.selectedSceneName, "SceneLoaded");
		}
		
		GameManager.currentGameMode = GameManagerMenu.thisInstance.selectedGameMode;
		GameManagerMenu.thisInstance.loginTitleMessage = "Loading";
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.LoadingMapProcessingScreen;
		
		LoadingManager.instance.SetLoadingMapInfo(passedMapListObjectID);
	}
	
}

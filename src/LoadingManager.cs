using UnityEngine;

public class LoadingManager : MonoBehaviour {
	
	public static LoadingManager instance;

	// we use these two numbers to determine how to move the load progress bar
	public int totalWidth;
	public float widthPerPercent;

	// stores the current label
	public string currentMapName = string.Empty;

	// this stores the button of the selected server
	public ButtonPropertiesServers selectedMapProperties;

	// this is our main loading bar
	public UISprite loadingProgressBar;
	
	void Awake () {
		instance = this;
		// With a width of 300, widthPerPercent is 3, so 50 percent gives width 150.
		totalWidth = loadingProgressBar.width;
		widthPerPercent = totalWidth * .01f;
	}

	// actually updates the loading screen between screens showing which map is being loaded, info and screenshot
	public void SetLoadingMapInfo(long passedObjectID) {
		// The width resets to 1 rather than 0 when a new map starts loading.
		loadingProgressBar.width = 1; // set it back to the start

		selectedMapProperties.serverName.text = string.Empty;
		
		selectedMapProperties.gameMode.text = ColorUtils.GetColoredGameModeText(GameManager.GameModeStringTypes[(int)MapListObjects.instance.mapListObjectsByID[passedObjectID].gameMode], MapListObjects.instance.mapListObjectsByID[passedObjectID].gameMode);

		currentMapName = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapName; 
		selectedMapProperties.mapName.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapName; 
		selectedMapProperties.playerCount.text = string.Empty;
		selectedMapProperties.ping.text = string.Empty;

		// Custom maps load a screenshot; built-in maps show the static map image.
		if(MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID != 0) {
			ScreenshotController.instance.LoadLoadingMapScreenshot(MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID, passedObjectID);
		} else {
			selectedMapProperties.mapScreenshot.gameObject.SetActive(false);
			selectedMapProperties.mapImage.gameObject.SetActive(true);
		}
	}

	// this method updates the local loading percentage on the loading stage
	public void UpdateLoadingPercent(float value, string label) {
		selectedMapProperties.serverName.text = label;

		// Above 99 the bar snaps to its full width, so rounding cannot leave a gap.
		if(value > 99f) {
			loadingProgressBar.width = totalWidth;
		} else {
			loadingProgressBar.width = (int)(widthPerPercent * value);
		}
	}

	public void UpdateLoadingMessage(string label) {
	}
}

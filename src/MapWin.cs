/*
 * Runs the builder's map window, which has three panels: main, load and save-as. The SetSubContent
 * methods record the chosen panel and call UpdateCurrentSubContent. That method hides every panel
 * and then shows the chosen one, but only in Map builder mode, and only in the offline editor or
 * for the server creator. Load and save-as ask CustomMapLoader for the editable maps.
 * UpdateEdittableMapsListDisplay rebuilds one button per profile in
 * CustomMapLoader.customMapProfiles. The selectedMapID setter accepts only IDs found there, then
 * refreshes the highlighted button and the active panel's detail labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapWin : MonoBehaviour {

	public static MapWin instance;
	
	public BuilderMapWinSubContent currentSubContent;
	
	//HOOKUPS
	public UIInput mapName;
	public UIToggle mapIsPublic;
	public UILabel mapObjectCount;
	public GameObject mainContent;
	public GameObject loadContent;
	public GameObject saveAsContent;
	public GameObject buttonPrefab;
	public GameObject loadTargetParent;
	public UILabel loadMapName;
	public UILabel loadMapID;
	public UILabel loadMapGameMode;
	public UILabel loadMapUpdatedDate;
	
	public GameObject saveAsTargetParent;
	public UILabel saveAsMapName;
	public UILabel saveAsMapID;
	public UILabel saveAsMapGameMode;
	public UILabel saveAsMapUpdatedDate;
	
	[HideInInspector]
	public long currentSelectedMapButton;
	private long _selectedMapID;
	private string currentSelectedButton;
	
	/// <summary>
	/// Buttons start at -30 and each one sits 30 units lower than the last (28 plus 2), so the
	/// first three are at -30, -60 and -90.
	/// </summary>
	private float yPositionSpacer = 2f;
	private float yPositionHeightOffset = 28f; //28 for each button entry, 2 for spacing
	private float yPos = -30f;
	/// <summary>
	/// Keyed by map ID, so the highlight can be switched without searching the child buttons.
	/// </summary>
	public Dictionary<long, GameObject> edittableMapButtons = new Dictionary<long, GameObject>();
	
	public long selectedMapID { //map
			get {
				return _selectedMapID;
			}
			// An ID missing from customMapProfiles is logged and ignored, so the previous
			// selection stays.
			set {
				if (CustomMapLoader.instance.customMapProfiles.ContainsKey(value)) {
					_selectedMapID = value;
					UpdateSelectionVisuals();
				} else {
					Debug.Log("mapObjects does not contain "+value);
				}
			}
		}
	
	void Awake() {
		instance = this;
		
		// Every panel starts hidden until one of the SetSubContent methods shows it.
		DisableAllContent();
	}
	
	void OnDestroy() {
		instance = null;
	}
   
	//MAIN, MAIN, EDITING CONTROLS
	public void UpdateDisplayMapName(string passedString) {
		mapName.value = passedString;
	}
	
	public void UpdateDisplayMapObjectCount(string passedString) {
		mapObjectCount.text = passedString;
	}
	
	public void EditMapName() {
		BuilderManager.instance.currentMapProfile.mapName = mapName.value;
	}
	
	public void EditMapIsPublic() {
		BuilderManager.instance.currentMapProfile.mapIsPublic = mapIsPublic.value;
	}
	
	public void UpdateLoadSaveEnabled() {
		UpdateCurrentSubContent();
	}
	
	public void UpdateMainDisplay() {
		UpdateDisplayMapName(BuilderManager.instance.currentMapProfile.mapName);
		mapIsPublic.value = BuilderManager.instance.currentMapProfile.mapIsPublic;
		UpdateDisplayMapObjectCount(BuilderActions.instance.mapObjectTotalCounter.ToString());
	}
	
	//LOAD MODAL WINDOW
	public void UpdateSelectionVisuals() {
		// Highlight first, then the labels of whichever panel is open; the main panel has no
		// detail labels.
		SetEdittableMapSelectedButton();
		if (currentSubContent == BuilderMapWinSubContent.Load) {
			UpdateLoadMapSelectedDisplayFields();
		} else if (currentSubContent == BuilderMapWinSubContent.SaveAs) {
			UpdateSaveAsMapSelectedDisplayFields();
		}
	}
	
	public void ClearEdittableMapsListButtons() {
		foreach (KeyValuePair<long, GameObject> entry in edittableMapButtons) {
			if (entry.Value != null) {
				Destroy(entry.Value);
			}
		}
		edittableMapButtons.Clear();
		// Resets the layout cursor so the rebuilt list starts at the top again.
		yPos = -30f;
	}
	
	public void UpdateEdittableMapsListDisplay() { //map
		
		ClearEdittableMapsListButtons();
		
		foreach (KeyValuePair<long, CustomMapProfile> entry in CustomMapLoader.instance.customMapProfiles) {
			GameObject newButton = Instantiate (buttonPrefab);
			// The parent depends on the open panel; with the main panel open, neither branch runs
			// and the button keeps no parent.
			if (instance.currentSubContent == BuilderMapWinSubContent.Load) {
				newButton.transform.parent = loadTargetParent.transform;
			} else if (instance.currentSubContent == BuilderMapWinSubContent.SaveAs) {
				newButton.transform.parent = saveAsTargetParent.transform;
			}
			newButton.transform.localPosition = new Vector3(0f, yPos, 0f);
			newButton.transform.localScale = new Vector3(1f, 1f, 1f);
			newButton.name = entry.Value.mapName;
			yPos = yPos - (yPositionHeightOffset + yPositionSpacer);
			ButtonSelectCustomMap buttonScript = newButton.AddComponent<ButtonSelectCustomMap>();
			buttonScript.mapID = entry.Value.mapID;
			ButtonProperties props = newButton.GetComponent<ButtonProperties>();
			props.label.text = entry.Value.mapName;
			(props.highlight as UILabel).text = entry.Value.mapName;
			// A repeated map ID replaces the earlier entry, and the earlier button is then no
			// longer tracked for clearing.
			edittableMapButtons[entry.Value.mapID] = newButton;
		}
		
		// The old buttons were destroyed, so the current selection is highlighted again on the new
		// ones.
		SetEdittableMapSelectedButton();
	}
	
	public void SetEdittableMapSelectedButton() { //map
	
		
		// Turns off the previous highlight if its button still exists.
		if (currentSelectedMapButton != 0) { //disable last one
			if (edittableMapButtons.ContainsKey(currentSelectedMapButton)) {
				edittableMapButtons[currentSelectedMapButton].GetComponent<ButtonProperties>().highlight.enabled = false;
			}
		}
		
		long currentSelectMapID = selectedMapID;
		
		if (edittableMapButtons.ContainsKey(currentSelectMapID)) { //enable this one
			edittableMapButtons[currentSelectMapID].GetComponent<ButtonProperties>().highlight.enabled = true;
			currentSelectedMapButton = currentSelectMapID;
		}
	
	}
	
	public void UpdateLoadMapSelectedDisplayFields() {
		// Indexes customMapProfiles directly, so selectedMapID must already be a key; while it is
		// still 0 and no map has ID 0, this throws.
		loadMapName.text = CustomMapLoader.instance.customMapProfiles[selectedMapID].mapName;
		loadMapID.text = "ID: "+CustomMapLoader.instance.customMapProfiles[selectedMapID].mapID.ToString();
		// The game mode enum's integer value is used as the index into
		// GameManager.GameModeStringTypes.
		loadMapGameMode.text = GameManager.GameModeStringTypes[((int)CustomMapLoader.instance.customMapProfiles[selectedMapID].mapGameMode)];
		loadMapUpdatedDate.text = "Updated: "+CustomMapLoader.instance.customMapProfiles[selectedMapID].mapUpdateDate.ToShortDateString();
	}
	
	public void UpdateSaveAsMapSelectedDisplayFields() {
		saveAsMapName.text = CustomMapLoader.instance.customMapProfiles[selectedMapID].mapName;
		saveAsMapID.text = "ID: "+CustomMapLoader.instance.customMapProfiles[selectedMapID].mapID.ToString();
		saveAsMapGameMode.text = GameManager.GameModeStringTypes[((int)CustomMapLoader.instance.customMapProfiles[selectedMapID].mapGameMode)];
		saveAsMapUpdatedDate.text = "Updated: "+CustomMapLoader.instance.customMapProfiles[selectedMapID].mapUpdateDate.ToShortDateString();
	}
	
	//SUBCONTENT CONTROLS
	public void DisableAllContent() {
		if (mainContent != null) {
			mainContent.SetActive(false);
		}
		if (loadContent != null) {
			loadContent.SetActive(false);
		}
		if (saveAsContent != null) {
			saveAsContent.SetActive(false);
		}
	}
	
	public void SetSubContentMain() {
		currentSubContent = BuilderMapWinSubContent.Main;
		UpdateCurrentSubContent();
	}
	
	public void SetSubContentLoad() {
		currentSubContent = BuilderMapWinSubContent.Load;
		UpdateCurrentSubContent();
	}
	
	public void SetSubContentSaveAs() {
		currentSubContent = BuilderMapWinSubContent.SaveAs;
		UpdateCurrentSubContent();
	}
	
	public void UpdateCurrentSubContent() {
		// Outside Map mode nothing changes, and the panels keep their current state.
		if (BuilderManager.instance.currentBuilderMode == BuilderModes.Map) { //map
			DisableAllContent();
			// Every panel stays hidden unless the offline editor is running or this player is the
			// server creator.
			if (BuilderUtils.IsInEditorOffline() || (GameManager.instance != null && GameManager.instance.isServerCreator)) {
				if (currentSubContent == BuilderMapWinSubContent.Main) {
						mainContent.SetActive(true);
					UpdateMainDisplay();
				} else if (currentSubContent == BuilderMapWinSubContent.Load) {
						loadContent.SetActive(true);
					CustomMapLoader.instance.RequestLoadEdittableMapsList();
				} else if (currentSubContent == BuilderMapWinSubContent.SaveAs) {
						saveAsContent.SetActive(true);
					CustomMapLoader.instance.RequestLoadEdittableMapsList();
				}
			}
		}
	}
	
}

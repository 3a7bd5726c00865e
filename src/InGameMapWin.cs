/*
 * Drives the in-game map picker: a vertical column of buttons, one per profile in
 * InGameCustomMapLoader.instance.customMapProfiles, plus labels describing the selected map.
 * Assigning selectedMapID is how a map gets selected, since the setter both checks the ID and
 * refreshes the button highlight and the labels. UpdateEdittableMapsListDisplay rebuilds the
 * column and selects the first map when nothing is selected yet.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameMapWin : MonoBehaviour 
{

	public static InGameMapWin instance = null;
	
	public GameObject buttonPrefab;
	public GameObject loadContent;
	
	public GameObject loadTargetParent;
	public UILabel loadMapName;
	public UILabel loadMapID;
	public UILabel loadMapGameMode;
	public UILabel loadMapUpdatedDate;
	

	private long _selectedMapID = 0;
	/// <summary>
	/// Only IDs present in customMapProfiles are accepted. Any other value is logged and the
	/// previous selection stays, including the initial 0.
	/// </summary>
	public long selectedMapID
	{
		get {return _selectedMapID;}
		set {
				if (InGameCustomMapLoader.instance != null && InGameCustomMapLoader.instance.customMapProfiles.ContainsKey(value) == true)
				{
					_selectedMapID = value;
					UpdateSelectionVisuals();
				}
				else
				{
				 	Debug.Log("mapObjects does not contain " + value);
				}
			}	
	}
	/// <summary>
	/// ID of the button whose highlight is on, kept so that highlight can be turned off when the
	/// selection moves; 0 means none.
	/// </summary>
	public long currentSelectedMapButton = 0;
	
	private string currentSelectedButton = "";
	
	public Dictionary<long, GameObject> edittableMapButtons = new Dictionary<long, GameObject>();
	
	private float yPositionSpacer = 2f;
	private float yPositionHeightOffset = 28f;
    /// <summary>
    /// Vertical position for the next button; reset to -30 whenever the list is cleared.
    /// </summary>
    private float yPos = -30f;
	
	public InGameMapWin()
	{
		
	}
	
	void Awake()
	{
		instance = this;
	}



	void OnDestroy()
	{
		instance = null;
	}
	
	public void UpdateLoadSaveEnabled()
	{
		
		// The load section is shown only to the server's creator.
		if (GameManager.instance.isServerCreator == true)
		{
			loadContent.SetActive(true);
		}
		else
		{
			loadContent.SetActive(false);
		}
		
	}
	
	public void UpdateSelectionVisuals()
	{
		SetEdittableMapSelectedButton();
		UpdateLoadMapSelectedDisplayFields();
	}
		
	public void ClearEdittableMapsListButtons()
	{
		foreach (KeyValuePair<long, GameObject> tempObject in edittableMapButtons)
		{
		    if (tempObject.Value != null)
			{
			 	GameObject.Destroy(tempObject.Value);
			}
		}
		edittableMapButtons.Clear();      
		yPos = -30f;
	}
	
	public void UpdateEdittableMapsListDisplay()
	{
		
		ClearEdittableMapsListButtons();
		
		foreach (KeyValuePair<long, CustomMapProfile> tempObject in InGameCustomMapLoader.instance.customMapProfiles) 
		{
			GameObject newButton = GameObject.Instantiate(buttonPrefab);
			newButton.transform.parent = loadTargetParent.transform;
			newButton.transform.localPosition = new Vector3(0f, yPos, 0f);
			newButton.transform.localScale = new Vector3(1f, 1f, 1f);
			newButton.name = tempObject.Value.mapName;
			
			// Each button sits 30 units below the previous one (28 height plus 2 spacing): -30,
			// -60, -90 and so on.
			yPos = yPos - yPositionHeightOffset - yPositionSpacer;

			ButtonSelectCustomMap bscm = newButton.AddComponent<ButtonSelectCustomMap>();
			bscm.mapID = tempObject.Value.mapID;
			ButtonProperties bp = newButton.GetComponent<ButtonProperties>();
			bp.label.text = tempObject.Value.mapName;

			(bp.highlight as UILabel).text = tempObject.Value.mapName;
			
			edittableMapButtons[tempObject.Value.mapID] = newButton;
			
			// Selects the first listed map when nothing is selected yet; the setter highlights it
			// and fills the labels right away.
			if (selectedMapID == 0)
			{
				selectedMapID = tempObject.Value.mapID;
			}
			
		}
		// Reapplies the highlight after all buttons exist, covering a selection that was made
		// before the rebuild.
		SetEdittableMapSelectedButton();
	}

	public void SetEdittableMapSelectedButton()
	{
		if (currentSelectedMapButton != 0)
		{
			// A rebuild may already have destroyed the old button, so its highlight is turned off
			// only if the button is still in the dictionary.
			if (edittableMapButtons.ContainsKey(currentSelectedMapButton))
			{
				edittableMapButtons[currentSelectedMapButton].GetComponent<ButtonProperties>().highlight.enabled = false;
			}
		}
		
		long tempSelectedMapID = selectedMapID;
		if (edittableMapButtons.ContainsKey(tempSelectedMapID))
		{
		    edittableMapButtons[tempSelectedMapID].GetComponent<ButtonProperties>().highlight.enabled = true;
			currentSelectedMapButton = tempSelectedMapID;
		}
			
	}

	public void UpdateLoadMapSelectedDisplayFields()
	{
		loadMapName.text = InGameCustomMapLoader.instance.customMapProfiles[selectedMapID].mapName;
		loadMapID.text = "ID: " + InGameCustomMapLoader.instance.customMapProfiles[selectedMapID].mapID.ToString();
		// The game mode enum's integer value is used as the index into GameModeStringTypes.
		loadMapGameMode.text = GameManager.GameModeStringTypes[(int)InGameCustomMapLoader.instance.customMapProfiles[selectedMapID].mapGameMode];
		loadMapUpdatedDate.text = "Updated: " + InGameCustomMapLoader.instance.customMapProfiles[selectedMapID].mapUpdateDate.ToShortDateString();
	}
	
}

/*
 * Builds the server browser as a grid of buttons, one per entry in
 * MapListObjects.instance.mapListObjectsByID. GetList clears the old buttons, adds a fresh one for
 * every entry through AddButtonToList, then calls ReAlignList to lay them out with the spacing
 * that Start sets, two buttons per line. Each button shows the entry's server name, colored game
 * mode, map name, player count and ping. Only joinable entries get their ID wired into the select
 * button.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameServerList : ListBase
{

	public static GameServerList instance = null;
	
	public GameServerList()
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

	// Use this for initialization
	void Start()
	{
		// Spacing and column count used when the buttons are laid out; buttonsPerLine of 2 gives a
		// two-column grid.
		yPositionHeightOffset = 120f;
		yPositionSpacer = 3f;
		xPositionWidthOffset = 240f;
		xPositionSpacer = 18f;
		buttonsPerLine = 2;
	}

	public void GetList()
	{
		// Order matters here: old buttons are removed first, and alignment runs only once every
		// button exists, since AddButtonToList gives buttons no position.
		ClearList();
		AddAllObjectsToList();
		ReAlignList();
	}

	private void AddAllObjectsToList()
	{
		foreach (KeyValuePair<long, MapProfile> tempObject in MapListObjects.instance.mapListObjectsByID)
		{
			AddButtonToList(tempObject.Key);
		}
	}

	
	public override void AddButtonToList(long passedObjectID)
	{
		if (MapListObjects.instance.mapListObjectsByID.ContainsKey(passedObjectID))
		{
			GameObject newButton = GameObject.Instantiate(buttonPrefab);
			newButton.transform.parent = targetParent.transform;
			newButton.transform.localScale = new Vector3(1f, 1f, 1f);
			ButtonPropertiesServers bp = newButton.GetComponent<ButtonPropertiesServers>();
			bp.serverName.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].serverName;
            bp.gameMode.text = ColorUtils.GetColoredGameModeText(MapListObjects.instance.mapListObjectsByID[passedObjectID].gameModeName, MapListObjects.instance.mapListObjectsByID[passedObjectID].gameMode);
    		bp.mapName.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapName;
			bp.mapImage.spriteName = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapImageName;
			// Shown as current over max, e.g. 5 current and 12 max players give "5 / 12".
			bp.playerCount.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].currentPlayers.ToString() + " / " + MapListObjects.instance.mapListObjectsByID[passedObjectID].maxPlayers.ToString();
			bp.ping.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].ping;
			
			// A highlighted entry gets a teal overlay and the name of the friend the server
			// manager is highlighting; any other entry hides the friend label.
			if (MapListObjects.instance.mapListObjectsByID[passedObjectID].isHighlighted == true)
			{
				bp.overlayImage.color = UIColorManager.instance.highlightTeal;
				bp.friendName.text = ColorUtils.ReplaceSimpleName(ServerManager.instance.friendPlayerIDToHighlight);
			}
			else
			{
				bp.friendName.gameObject.SetActive(false);
			}
			
			// The availability label is shown only when the server cannot be joined, with its text
			// looked up from the locale key for that state; a joinable server hides the label.
			if (MapListObjects.instance.mapListObjectsByID[passedObjectID].availability != ServerAvailability.Join)
			{
				bp.serverAvailability.text = Localization.Get(ServerManager.instance.availabilityLocale[MapListObjects.instance.mapListObjectsByID[passedObjectID].availability]);
			}
			else
			{
				bp.serverAvailability.gameObject.SetActive(false);
			}
			
			// Only a joinable entry passes its ID to the select button; other buttons keep
			// whatever objectID the prefab gives them.
			if (MapListObjects.instance.mapListObjectsByID[passedObjectID].availability == ServerAvailability.Join)
			{
				bp.buttonServerSelect.objectID = passedObjectID;
			}
			
			// Stored by entry ID, so adding the same ID again replaces the dictionary's reference
			// to the earlier button.
			listButtons[passedObjectID] = newButton;
			// Only a non-zero customMapID requests a screenshot, loaded at 256 by 128 and tied to
			// this entry's ID.
			if (MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID != 0)
			{
				ScreenshotController.instance.LoadServerListMapScreenshot("MapsCImages", MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID, passedObjectID, 256, 128);
			}
		}
		else
		{
			Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID.ToString() + " is not in the dictionary");
		}
	}

}

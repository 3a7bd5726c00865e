/*
 * Builds a grid of map buttons, one per key in MapListObjects.instance.mapListObjectsByID, using a
 * prefab whose ButtonPropertiesServers fields are filled with map data. GetList rebuilds the grid
 * by calling ClearList, then AddButtonToList for every key, then ReAlignList. Each new button is
 * stored in listButtons under its key. Custom maps also show favorite, played or delete buttons
 * depending on MapListManager's current list type, and request a screenshot from
 * ScreenshotController. DestroyMapScreenshots later destroys the textures those screenshots leave
 * on the buttons.
 */
using UnityEngine;

public class MapList : ListBase
{
    /// <summary>
    /// Set in Awake and reset to null in OnDestroy, so code reaching MapList.instance after this
    /// object is destroyed sees null instead of a destroyed component.
    /// </summary>
    public static MapList instance;

	public bool isMapBuilder = false;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// The inherited layout values are only set here, so a GetList call made before Start runs lays
    /// buttons out with whatever values ListBase starts with.
    /// </summary>
    void Start()
    {
        yPositionHeightOffset = 120;
        yPositionSpacer = 3;
        xPositionWidthOffset = 240;
        xPositionSpacer = 18;
		buttonsPerLine = 2;
    }

    /// <summary>
    /// Order matters: ReAlignList runs last so it sees every button that AddAllObjectsToList
    /// created.
    /// </summary>
    public void GetList()
    {
        ClearList();
        AddAllObjectsToList();
        ReAlignList();
    }

    void AddAllObjectsToList()
    {
        foreach (var pair in MapListObjects.instance.mapListObjectsByID)
        {
            AddButtonToList(pair.Key);
        }
    }

    /// <summary>
    /// A key missing from mapListObjectsByID only logs a message, and no button is made.
    /// </summary>
    public override void AddButtonToList(long passedObjectID)
    {
        if (MapListObjects.instance.mapListObjectsByID.ContainsKey(passedObjectID))
        {
            GameObject tempButton = (GameObject)Object.Instantiate(buttonPrefab);
            // Setting transform.parent keeps the world scale, so the local scale is reset to 1
            // afterwards to match the parent.
            tempButton.transform.parent = targetParent.transform;
            tempButton.transform.localScale = new Vector3(1, 1, 1);
            tempButton.name = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapID;

            ButtonPropertiesServers tempProps = tempButton.GetComponent<ButtonPropertiesServers>();
            tempProps.serverName.text = ColorUtils.ReplaceSimpleName(MapListObjects.instance.mapListObjectsByID[passedObjectID].mapCreator);
            // The prefab is shared with server entries, so the server-only labels are blanked
            // rather than left showing prefab text.
            tempProps.playerCount.text = string.Empty;
            tempProps.friendName.text = string.Empty;
            tempProps.serverAvailability.text = string.Empty;

            tempProps.mapImage.spriteName = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapImageName;
            tempProps.gameMode.text = ColorUtils.GetColoredGameModeText(GameManager.GameModeStringTypes[(int)MapListObjects.instance.mapListObjectsByID[passedObjectID].gameMode], MapListObjects.instance.mapListObjectsByID[passedObjectID].gameMode);
            tempProps.mapName.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapName;
            
            tempProps.favoriteTotal.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].favoriteTotal.ToString();
            tempProps.playedTotal.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapUseCount.ToString();

            // DateTime.MinValue marks a map with no update date and leaves the label empty;
            // otherwise the fifth of March shows as "Mar 5" in the ping label.
            if (MapListObjects.instance.mapListObjectsByID[passedObjectID].mapUpdateDate != System.DateTime.MinValue)
            {
                tempProps.ping.text = MapListObjects.instance.mapListObjectsByID[passedObjectID].mapUpdateDate.ToString("MMM d");
            }
            else
            {
                tempProps.ping.text = string.Empty;
            }            

            ButtonMapSelect tempSelect = tempButton.GetComponent<ButtonMapSelect>();
            tempSelect.objectID = passedObjectID;
            // A shell that already has a custom map ID is not flagged, so only shells with
            // customMapID 0 get isCustomShell.
            if (MapListObjects.instance.mapListObjectsByID[passedObjectID].isCustomShell == true && MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID == 0)
            {
                tempSelect.isCustomShell = true;
            }

            if (MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID != 0)
            {
                // In the favorites list the delete button gets a newly added
                // ButtonMapDeleteFavorite that points at favoriteID. Other custom lists pass the
                // customMapID and the current favorite count to the existing ButtonMapAddFavorite.
                if (MapListManager.instance.currentCustomMapListType == CustomMapListType.FavoriteMaps)
                {
                    if (tempProps.deleteButton != null)
                    {
                        ButtonMapDeleteFavorite tempDelete = tempProps.deleteButton.AddComponent<ButtonMapDeleteFavorite>();
                        tempDelete.objectID = MapListObjects.instance.mapListObjectsByID[passedObjectID].favoriteID;
                        tempProps.deleteButton.SetActive(true);
                    }
                    if (tempProps.favoriteButton != null)
                    {
                        tempProps.favoriteButton.SetActive(false);
                    }
                    if (tempProps.playedButton != null)
                    {
                        tempProps.playedButton.SetActive(false);
                    }
                }
                else
                {
                    if (tempProps.favoriteButton != null)
                    {
                        ButtonMapAddFavorite tempAdd = tempProps.favoriteButton.GetComponent<ButtonMapAddFavorite>();
                        tempAdd.objectID = MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID;
                        tempAdd.favoriteTotal = MapListObjects.instance.mapListObjectsByID[passedObjectID].favoriteTotal;
                        tempProps.favoriteButton.SetActive(true);
                        tempProps.playedButton.SetActive(true);
                    }
                    if (tempProps.deleteButton != null)
                    {
                        tempProps.deleteButton.SetActive(false);
                    }
                }
            }
            else
            {
                // Maps with customMapID 0 show none of the favorite, played or delete buttons.
                if (tempProps.favoriteButton != null)
                {
                    tempProps.favoriteButton.SetActive(false);
                }
                if (tempProps.playedButton != null)
                {
                    tempProps.playedButton.SetActive(false);
                }
                if (tempProps.deleteButton != null)
                {
                    tempProps.deleteButton.SetActive(false);
                }
            }


            // Stored by object ID so DestroyMapScreenshots can later reach this button's
            // screenshot texture.
            listButtons[passedObjectID] = tempButton;

            //Get the picture
            if (passedObjectID != 999 && MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID != 0)
            {
                // Only custom maps ask for a screenshot, and ID 999 is excluded; the request gives
                // a 256 by 128 size and passes both IDs.
                ScreenshotController.instance.LoadMapListMapScreenshot("MapsCImages", MapListObjects.instance.mapListObjectsByID[passedObjectID].customMapID, passedObjectID, 256, 128);
            }
        }
        else
        {
            Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID.ToString() + " is not in the dictionary");
        }
    }

    /// <summary>
    /// Textures created at runtime are not freed when their GameObject is destroyed, so each
    /// button's mapScreenshot texture is destroyed here while the buttons themselves stay. Only
    /// buttons still held in listButtons are reached.
    /// </summary>
    public void DestroyMapScreenshots()
    {
        if (listButtons.Count > 0)
        {
            foreach (var pair in listButtons)
            {
                if (pair.Value.GetComponent<ButtonPropertiesServers>() != null)
                {
					if (pair.Value.GetComponent<ButtonPropertiesServers> ().mapScreenshot.mainTexture != null) {
						Object.Destroy (pair.Value.GetComponent<ButtonPropertiesServers> ().mapScreenshot.mainTexture);
					}
                }
            }
        }
    }
}

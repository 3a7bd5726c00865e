/*
 * Central state for the map builder, reached by other windows through the static instance. It
 * holds the current mode, the selected map object (as both an ID and a GameObject), the current
 * map profile and the gizmo objects. Selecting through either property looks the object up in
 * BuilderActions.mapObjects, writes both backing fields together and calls UpdateSelectionVisuals,
 * which refreshes the mode's gizmos, the edit panel and the list highlight. Each SetBuilderMode
 * method first hides every gizmo, then shows the ones that mode needs. Save, load, clear and
 * delete actions are routed to BuilderActions, MapWin, CustomMapLoader and GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilderManager : MonoBehaviour {
	public static BuilderManager instance;
    public BuilderModes currentBuilderMode;
    /// <summary>
    /// Starts true, and ClearMap sets it back to true; SaveMap uses it to choose Save As over
    /// saving to the existing map ID.
    /// </summary>
    [System.NonSerialized]
    public bool currentMapIsNew = true;
    [System.NonSerialized]
    public CustomMapProfile currentMapProfile = new CustomMapProfile();
    public UIRoot uiRoot;
    public GameObject uiContent;
    public Camera builderCamera;
    public GameObject addCollider;
    public GameObject gizmoPlaceholder;
    public GameObject editGizmo;
    public GameObject copyGizmo;
    public GameObject listGizmo;
    public GameObject advancedListGizmo;
    /// <summary>
    /// Tracks whether the advanced list gizmo is shown; EnableAdvancedListGizmo keeps it matched
    /// with the GameObject's active state.
    /// </summary>
    private bool advancedListGizmoEnabled = false;
    public UIScrollView uiScrollView;
    private int _selectedPrefabTypeIDToAdd;
    /// <summary>
    /// Setting this also refreshes the add window's highlighted button when that window exists.
    /// </summary>
    public int selectedPrefabTypeIDToAdd
    {
        get
        {
            return _selectedPrefabTypeIDToAdd;
        }
        set
        {
            _selectedPrefabTypeIDToAdd = value;
            if (BuilderAddWin.instance != null)
            {
                BuilderAddWin.instance.SetSelectedButton();
            }          
        }
    }

    private long _selectedObjectID;
    /// <summary>
    /// Accepts only IDs present in mapObjects whose GameObject still exists; any other ID is logged
    /// and the previous selection is kept. The backing fields are written directly, so the ID and
    /// the GameObject change together without the selectedObject setter running.
    /// </summary>
    public long selectedObjectID
    {
        get
        {
            return _selectedObjectID;
        }
        set
        {
            if (BuilderActions.instance.mapObjects.ContainsKey(value) == true)
            {
                if (BuilderActions.instance.mapObjects[value].moGameObject != null)
                {
                    _selectedObjectID = value;
                    _selectedObject = BuilderActions.instance.mapObjects[value].moGameObject;
                    UpdateSelectionVisuals();
                
                }
                else
                {
                    Debug.Log("mapObjects[ " + value + " ].moGameObject is null");
                }
            }
            else
            {
                Debug.Log("mapObjects does not contain " + value);
            }
        }
    }

    private GameObject _selectedObject;
    /// <summary>
    /// Assigning null deselects everything. Otherwise the GameObject's name must be its map object
    /// ID in decimal, since long.Parse throws FormatException for any other name.
    /// </summary>
    public GameObject selectedObject
    {
        get
        {
            return _selectedObject;
        }
        set
        {
            if (value != null)
            {
                if (BuilderActions.instance.mapObjects.ContainsKey(long.Parse(value.name)) == true)
                {
                    _selectedObject = value;
                    _selectedObjectID = long.Parse(value.name);
                    UpdateSelectionVisuals();
                }
                else
                {
                    Debug.Log("mapObjects does not contain " + long.Parse(value.name));
                }
            }
            else
            {
                DeselectAll();
            }            
        }
    }

    void Awake ()
    {
        instance = this;
        ClearCurrentMapProfile();
    }

    void OnDestroy()
    {
        instance = null;        
    }

    void Start ()
    {
        // Every session opens in Add mode, which turns on the add collider.
        SetBuilderModeAdd();
    }

    /// <summary>
    /// In Edit and List mode this re-runs the mode's setup so the gizmos move to the new selection;
    /// in Add, Map or None mode only the list highlight is refreshed.
    /// </summary>
    public void UpdateSelectionVisuals ()
    {
        if (currentBuilderMode == BuilderModes.Edit)
        {
            SetBuilderModeEdit();

            if (BuilderEditWin.instance != null)
            {
                BuilderEditWin.instance.UpdateEditWindow();
            } 
        }
        else if (currentBuilderMode == BuilderModes.List)
        {
            SetBuilderModeList();
        }

        if (BuilderListWin.instance != null)
        {
            BuilderListWin.instance.SetSelectedButton();
        }
    }

    /// <summary>
    /// Clears the backing fields directly, bypassing the property setters. A selectedObjectID of 0
    /// is what the mode setters and DeleteMapObject treat as no selection.
    /// </summary>
    public void DeselectAll()
    {
        _selectedObject = null;
        _selectedObjectID = 0;
        DisableAllGizmos();

        if (BuilderEditWin.instance != null)
        {
            BuilderEditWin.instance.ClearEditWindowDisplay();
        }
    }

    /// <summary>
    /// Guests get a popup instead of a save. A map that has never been saved opens the Save As
    /// panel; otherwise the save is requested under the profile's existing map ID.
    /// </summary>
    public void SaveMap()
    {
        if (!GameManager.isLoggedInAsGuest)
        {
            if (currentMapIsNew == true)
            {
                MapWin.instance.SetSubContentSaveAs();
            }
            else
            {
                CustomMapLoader.instance.RequestBuilderSaveMap(currentMapProfile.mapID);
			}
		}
		else
		{
			MenuManager.instance.NewPopUp("Guests Cannot Save");
		}		
    }

    public void RequestDeleteCurrentMap()
    {
        GameManager.instance.RequestDeleteCurrentMap();
    }

    public void SaveMapAs()
    {
        MapWin.instance.SetSubContentSaveAs();
    }

    public void LoadMap()
    {
        BuilderActions.instance.mapObjectTotalCounter = 0;
        MapWin.instance.SetSubContentLoad();       
    }

    public void TakeMapScreenShot()
    {
        if (ScreenshotController.instance != null)
        {
            ScreenshotController.instance.userTookScreenshot = true;
            ScreenshotController.instance.TakeScreenShot();
        }
    }

    public void ShowUIContent(bool showUIElement)
    {
        uiContent.SetActive(showUIElement);
    }

    public void ClearMap()
    {
        Debug.Log("ClearMap");

        // Destroys each object's GameObject when it has a transform and removes its list button.
        // mapObjects itself is cleared only after the loop, since clearing it while enumerating
        // would throw InvalidOperationException.
        foreach (KeyValuePair<long, MapObject> kvp in BuilderActions.instance.mapObjects)
        {
            if (BuilderActions.instance.mapObjects[kvp.Key].moTransform != null)
            {
                Destroy(BuilderActions.instance.mapObjects[kvp.Key].moGameObject);
            }

            BuilderListWin.instance.RemovedButtonFromList(kvp.Key);            
        }

        BuilderActions.instance.mapObjects.Clear();
        // The map window shows this count, so it starts again from 0 with the empty map.
        BuilderActions.instance.mapObjectTotalCounter = 0;
        // Deselecting and resetting the profile and currentMapIsNew make the next SaveMap open
        // Save As.
        DeselectAll();
        currentMapIsNew = true;
        ClearCurrentMapProfile();
        if (MapWin.instance != null)
        {
			MapWin.instance.UpdateMainDisplay();
		}
    }

    /// <summary>
    /// Replaces the profile with a fresh one and, when MapManager exists, copies mapVersionNumber
    /// from the profile that GetMapProfileEdit returns into mapBuilderVer.
    /// </summary>
    public void ClearCurrentMapProfile()
    {
        currentMapProfile = new CustomMapProfile();

         if(MapManager.instance != null)
         {
		    currentMapProfile.mapBuilderVer = MapManager.GetMapProfileEdit("18").mapVersionNumber;
         }
    }

    public void OpenMenu()
    {
        if(GameManagerMenu.thisInstance!= null)
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
        }
    }

    public void OpenChatroom()
    {
        if (GameManagerMenu.thisInstance != null)
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.ChatroomScreen;
        }
    }

    public void OpenGraphicsOptions()
    {
        if (GameManagerMenu.thisInstance != null)
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.GraphicsOptions;
        }
    }

    public void SetBuilderModeNone()
    {
        currentBuilderMode = BuilderModes.None;
        DisableAllGizmos();
    }

    public void SetBuilderModeMap()
    {
        currentBuilderMode = BuilderModes.Map;
        DisableAllGizmos();
        MapWin.instance.SetSubContentMain();
    }

    public void SetBuilderModeAdd ()
    {
        currentBuilderMode = BuilderModes.Add;
        DisableAllGizmos();
        addCollider.SetActive(true);
    }

    /// <summary>
    /// Refreshes the edit panel and hides all gizmos. The edit gizmo and placeholder are then shown
    /// at the selected object, but only when something is selected, meaning the ID is not 0.
    /// </summary>
    public void SetBuilderModeEdit ()
    {
        currentBuilderMode = BuilderModes.Edit;
        BuilderEditWin.instance.UpdateEditWindow();
        DisableAllGizmos();

        if (selectedObjectID != 0)
        {
            UpdateEditGizmoPosition();
            UpdateGizmoPlaceHolderPosition();
            editGizmo.SetActive(true);
            gizmoPlaceholder.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as SetBuilderModeEdit, but with the list gizmo and no panel refresh.
    /// </summary>
    public void SetBuilderModeList()
    {
        currentBuilderMode = BuilderModes.List;
        DisableAllGizmos();

        if (selectedObjectID != 0)
        {
            UpdateListGizmoPosition();
            UpdateGizmoPlaceHolderPosition();
            listGizmo.SetActive(true);
            gizmoPlaceholder.SetActive(true);
        }
    }

    /// <summary>
    /// Also turns off the add collider and resets the advanced list toggle, so every mode change
    /// starts with nothing shown.
    /// </summary>
    void DisableAllGizmos()
    {
        editGizmo.SetActive(false);
        listGizmo.SetActive(false);
        copyGizmo.SetActive(false);
        gizmoPlaceholder.SetActive(false);
        addCollider.SetActive(false);
        EnableAdvancedListGizmo(false);
    }

    public void ToggleAdvancedListGizmo()
    {
        EnableAdvancedListGizmo(!advancedListGizmoEnabled);
    }

    void EnableAdvancedListGizmo(bool passedEnable)
    {
        advancedListGizmoEnabled = passedEnable;
        advancedListGizmo.SetActive(passedEnable);
    }

    /// <summary>
    /// With a GameManager present, the removal goes through it as a request; without one, the
    /// object is deleted locally at once.
    /// </summary>
    public void RequestDeleteSelectedNetMapObject()
    {
        if (GameManager.instance != null)
        {
            GameManager.instance.RequestRemoveMapObject(selectedObjectID);
        }
        else
        {
            DeleteSelectedMapObject();
        }     
    }

    /// <summary>
    /// The selection is dropped only when the deleted ID equals the selected one.
    /// </summary>
    public void DeleteSpecificMapObject(long passedMapObjectID)
    {
        DeleteMapObject(passedMapObjectID);

        if(passedMapObjectID == selectedObjectID)
        {
            DeselectAll();
        }
    }

    /// <summary>
    /// Deletes the current selection and then always clears it.
    /// </summary>
    public void DeleteSelectedMapObject()
    {
        DeleteMapObject(selectedObjectID);
        DeselectAll();
    }

    /// <summary>
    /// An ID of 0 means nothing is selected and is ignored. In List mode the remaining buttons are
    /// re-stacked so the removed one leaves no gap.
    /// </summary>
    public void DeleteMapObject(long passedMapObjectID)
    {  
        if (passedMapObjectID != 0)
        {
            BuilderActions.instance.DeleteMapObject(passedMapObjectID);
            BuilderListWin.instance.RemovedButtonFromList(passedMapObjectID);

            if (currentBuilderMode == BuilderModes.List)
            {
                BuilderListWin.instance.SortList();
            }           
        }
    }

    /// <summary>
    /// Moves the gizmo of the current mode plus the placeholder; in the other modes only the
    /// placeholder moves.
    /// </summary>
    public void UpdateAllActiveGizmoPositions()
    {
        if (currentBuilderMode == BuilderModes.Edit)
        {
            UpdateEditGizmoPosition();
        }
        else if (currentBuilderMode == BuilderModes.List)
        {
            UpdateListGizmoPosition();
        }

        UpdateGizmoPlaceHolderPosition();
    }

    /// <summary>
    /// Projects the selected object's world position from builderCamera into UI space through
    /// UICamera.currentCamera, then passes the local position through
    /// NGUIToolsExtended.UIVector3FloorToInt. The edit and placeholder methods below repeat the
    /// same two steps for their own gizmos.
    /// </summary>
    public void UpdateListGizmoPosition()
    {
        if(selectedObject != null)
        {
            listGizmo.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
            listGizmo.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(listGizmo.transform.localPosition);
        }
    }

    public void UpdateEditGizmoPosition()
    {
        if (selectedObject != null)
        {
            editGizmo.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
            editGizmo.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(editGizmo.transform.localPosition);
        }
    }

    public void UpdateGizmoPlaceHolderPosition()
    {
        if (selectedObject != null)
        {
            gizmoPlaceholder.transform.position = NGUIToolsExtended.UIPositionAtGameObjectPosition(builderCamera, UICamera.currentCamera, selectedObject.transform.position);
            gizmoPlaceholder.transform.localPosition = NGUIToolsExtended.UIVector3FloorToInt(gizmoPlaceholder.transform.localPosition);
        }
    }
}

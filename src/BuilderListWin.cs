/*
 * Builds and maintains the builder's list of map objects, with one button per object in the chosen
 * prefab category. Buttons are kept in listButtons, keyed by object ID, and mirror
 * BuilderActions.mapObjects. Start and a category change rebuild the list from scratch.
 * UpdateListButtons reconciles it step by step: it removes buttons for objects that are gone, adds
 * missing ones, re-stacks them, refreshes their labels and re-highlights the selection. The
 * highlighted button follows BuilderManager.selectedObjectID through SetSelectedButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilderListWin : MonoBehaviour
{
    public static BuilderListWin instance;
    public GameObject listWindow;
    public GameObject buttonPrefab;
    public GameObject targetParent;
    public UIPopupList categoryUIPopupList;
    /// <summary>
    /// Holds buttons for the current category only, keyed by map object ID.
    /// </summary>
    public Dictionary<long, GameObject> listButtons = new Dictionary<long, GameObject>();
    /// <summary>
    /// ID of the button highlighted last, kept so that button can be un-highlighted when the
    /// selection moves.
    /// </summary>
    private long currentSelectedButtonID;
    private float yPositionSpacer = 2f;
    /// <summary>
    /// Each row is 28 units tall with a 2-unit gap, so rows sit 30 units apart.
    /// </summary>
    private float yPositionHeightOffset = 28f;
    private float yPos;
    private PrefabCategories selectedCategory = PrefabCategories.Architecture;


    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        ClearList();
        AddAllMapObjects();
        SortList();
    }

    /// <summary>
    /// Maps the popup's visible text to a category through BuilderObjects.objectCategoryByLabels;
    /// when no label matches, the previous category stays. The list is then rebuilt for that
    /// category and the highlight restored.
    /// </summary>
    public void SetSelectedCategory()
    {
        foreach (KeyValuePair<string, PrefabCategories> kvp in BuilderObjects.instance.objectCategoryByLabels)
        {
            if (categoryUIPopupList.value == kvp.Key)
            {
                selectedCategory = kvp.Value;
                break;
            }           
        }

        ClearList();
        AddAllMapObjects();
        SortList();
        SetSelectedButton();
    }

    /// <summary>
    /// Turns off the old highlight, then turns on the one for the current selection. If the
    /// selected object has no button, for example because it belongs to another category, nothing
    /// is highlighted.
    /// </summary>
    public void SetSelectedButton()
    {
        if (listButtons.ContainsKey(currentSelectedButtonID))
        {
            listButtons[currentSelectedButtonID].GetComponent<ButtonProperties>().highlight.enabled = false;
        }

        long selectedObjectID = BuilderManager.instance.selectedObjectID;

        if (listButtons.ContainsKey(selectedObjectID))
        {
            listButtons[selectedObjectID].GetComponent<ButtonProperties>().highlight.enabled = true;
        }

        currentSelectedButtonID = selectedObjectID;
    }

    /// <summary>
    /// The order matters here. Stale buttons must be removed before CheckMapObjectNames runs,
    /// because it indexes mapObjects with every button key and would throw KeyNotFoundException for
    /// an object that no longer exists.
    /// </summary>
    public void UpdateListButtons()
    {
        RemoveOldMapObjects();
        AddMissingMapObjects();
        SortList();
        CheckMapObjectNames();
        SetSelectedButton();
    }

    public void CheckMapObjectNames()
    {
        if ((BuilderActions.instance != null) && (listButtons.Count > 0))
        {
            foreach (KeyValuePair<long, GameObject> kvp in listButtons)
            {
                kvp.Value.GetComponent<ButtonProperties>().label.text = BuilderActions.instance.mapObjects[kvp.Key].objectName;
            }
        }
    }

    public void RemoveOldMapObjects()
    {
        if ((BuilderActions.instance != null) && (listButtons.Count > 0))
        {
            // Iterates over a copy of the keys, because removing from listButtons while
            // enumerating it would throw InvalidOperationException.
            foreach (long buttonID in new List<long>(listButtons.Keys))
            {
                if (!BuilderActions.instance.mapObjects.ContainsKey(buttonID))
                {
                    RemovedButtonFromList(buttonID);
                }
            }
        }
    }

    public void AddMissingMapObjects()
    {
        if ((BuilderActions.instance != null))
        {
            foreach (KeyValuePair<long, MapObject> kvp in BuilderActions.instance.mapObjects)
            {
                if (!listButtons.ContainsKey(kvp.Key))
                {
                    AddButtonToList(kvp.Key);
                }
            }
        }
    }

    /// <summary>
    /// Adds buttons without checking for existing ones, so callers clear the list first, as Start
    /// and SetSelectedCategory do.
    /// </summary>
    public void AddAllMapObjects()
    {
        if ((BuilderActions.instance != null))
        {
            foreach (KeyValuePair<long, MapObject> kvp in BuilderActions.instance.mapObjects)
            {
                AddButtonToList(kvp.Key);
            }
        }
    }

    public void ClearList()
    {
        if (listButtons.Count > 0)
        {
            foreach (KeyValuePair<long, GameObject> kvp in listButtons)
            {
                Destroy(kvp.Value);
            }
            listButtons.Clear();
        }
    }

    /// <summary>
    /// Stacks the buttons downward in the dictionary's enumeration order: the first at y 0, the
    /// next at -30, then -60.
    /// </summary>
    public void SortList()
    {
        if (listButtons.Count > 0)
        {
            yPos = 0;

            foreach (KeyValuePair<long, GameObject> kvp in listButtons)
            {
                kvp.Value.transform.localPosition = new Vector3(0, yPos, 0);
                yPos -= yPositionHeightOffset + yPositionSpacer;
            }
        }      
    }

    public void AddButtonToList(long passedObjectID)
    {
        // Objects outside the selected category are skipped and get no button.
        if (BuilderActions.instance.mapObjects.ContainsKey(passedObjectID) && BuilderActions.instance.mapObjects[passedObjectID].category == selectedCategory)
        {
            GameObject newButtonObject = Instantiate(buttonPrefab);
            newButtonObject.transform.parent = targetParent.transform;
            // Local scale is reset to 1 after parenting, because setting transform.parent keeps
            // the world scale and can leave the local scale changed.
            newButtonObject.transform.localScale = new Vector3(1,1,1);
            newButtonObject.name = BuilderActions.instance.mapObjects[passedObjectID].objectName;

            ButtonListObject buttonListObject = newButtonObject.AddComponent<ButtonListObject>();
            buttonListObject.objectID = passedObjectID;

            buttonListObject.GetComponent<ButtonProperties>().label.text = BuilderActions.instance.mapObjects[passedObjectID].objectName;
            (buttonListObject.GetComponent<ButtonProperties>().highlight as UILabel).text = BuilderActions.instance.mapObjects[passedObjectID].objectName;

            listButtons[passedObjectID] = newButtonObject;
        }
    }

    /// <summary>
    /// Accepts IDs that have no button and entries whose GameObject is already null, and removes
    /// the key either way.
    /// </summary>
    public void RemovedButtonFromList(long passedObjectID)
    {
        if (listButtons.ContainsKey(passedObjectID))
        {
            if (listButtons[passedObjectID] != null)
            {
                Destroy(listButtons[passedObjectID]);
            }

            listButtons.Remove(passedObjectID);
        }
    }

}

/*
 * Fills the add window with one button per prefab in the category picked in a popup list, and
 * highlights the button of the prefab type BuilderManager will add next. SetSelectedCategory maps
 * the popup label to a category, ClearButtons and SetupButtons then rebuild the list, and
 * SetupButtons ends with SetSelectedButton to move the highlight.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuilderAddWin : MonoBehaviour
{
    public static BuilderAddWin instance;

    public GameObject addWindow;
    public GameObject buttonPrefab;
    public GameObject addTargetParent;
    public UIPopupList categoryUIPopupList;
    /// <summary>
    /// Prefab type ID whose button is highlighted; 0 means none.
    /// </summary>
    private int currentSelectedButton;
    /// <summary>
    /// Buttons keyed by prefab type ID, the same key as BuilderManager.selectedPrefabTypeIDToAdd.
    /// </summary>
    public Dictionary<int, GameObject> addButtons = new Dictionary<int, GameObject>();
    private PrefabCategories selectedCategory = PrefabCategories.Architecture;
    private float yPos;
    private float yPositionSpacer = 2f;
    /// <summary>
    /// Buttons stack downward 30 units apart (28 height plus 2 spacing): the first at 0, the third
    /// at -60.
    /// </summary>
    private float yPositionHeightOffset = 28f;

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

    }

    /// <summary>
    /// A label with no matching category keeps the old category but still rebuilds. Switching
    /// category resets the chosen type to 0 so that SetupButtons picks the first button of the new
    /// category as the default.
    /// </summary>
    public void SetSelectedCategory()
    {
        foreach (KeyValuePair<string, PrefabCategories> entry in BuilderObjects.instance.objectCategoryByLabels)
        {
            if (categoryUIPopupList.value == entry.Key)
            {
                if (selectedCategory != entry.Value)
                {
                    BuilderManager.instance.selectedPrefabTypeIDToAdd = 0;
                }
                selectedCategory = entry.Value;
                break;
            }
        }

        ClearButtons();
        SetupButtons();
    }

    public void ClearButtons()
    {
        if (addButtons.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> entry in addButtons)
            {
                Destroy(entry.Value);
            }
            addButtons.Clear();
        }
    }

    /// <summary>
    /// Walks the shared prefab dictionary in its enumeration order; the first prefab of the
    /// category becomes the default when nothing is chosen.
    /// </summary>
    public void SetupButtons()
    {
        yPos = 0;
        foreach (KeyValuePair<int, MapObjectPrefab> entry in BuilderObjects.mapObjectPrefabsDictionary)
        {
            if (entry.Value.category == selectedCategory)
            {
                GameObject tempGO = Instantiate(buttonPrefab);
                tempGO.transform.parent = addTargetParent.transform;
                tempGO.transform.localPosition = new Vector3(0, yPos, 0);
                tempGO.transform.localScale = new Vector3(1,1,1);
                tempGO.name = entry.Value.displayName;
                yPos -= yPositionHeightOffset + yPositionSpacer;
                ButtonAddObject tempBAO = tempGO.AddComponent<ButtonAddObject>();
                tempBAO.prefabTypeID = entry.Value.prefabTypeID;
                ButtonProperties tempBP = tempGO.GetComponent<ButtonProperties>();
                tempBP.label.text = entry.Value.displayName;
                UILabel tempHighlight = tempBP.highlight as UILabel;
                tempHighlight.text = entry.Value.displayName;
                addButtons[entry.Value.prefabTypeID] = tempGO;
                if (BuilderManager.instance.selectedPrefabTypeIDToAdd == 0)
                {
                    BuilderManager.instance.selectedPrefabTypeIDToAdd = entry.Value.prefabTypeID;
                }
            }
        }
        SetSelectedButton();     
    }

    /// <summary>
    /// Turns off the old highlight if its button still exists, then highlights the current choice;
    /// ContainsKey guards against a choice outside the shown category.
    /// </summary>
    public void SetSelectedButton()
    {
        if (currentSelectedButton != 0)
        {
            if (addButtons.ContainsKey(currentSelectedButton))
            {
                addButtons[currentSelectedButton].GetComponent<ButtonProperties>().highlight.enabled = false;
            }
        }
     
        int selectedPrefabTypeID = BuilderManager.instance.selectedPrefabTypeIDToAdd;
        if (selectedPrefabTypeID != 0)
        {       
            if (addButtons.ContainsKey(selectedPrefabTypeID))
            {
                addButtons[selectedPrefabTypeID].GetComponent<ButtonProperties>().highlight.enabled = true;
            }
        }
        currentSelectedButton = selectedPrefabTypeID;
    }
}

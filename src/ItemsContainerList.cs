/*
 * Lists every registered inventory item prefab as a button, building the list once in Start from
 * InventoryItemObjects.instance.inventoryItemPrefabByID. Start sets the spacing first, then
 * GetItemList clears, adds and realigns the buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsContainerList : ListBase
{
	
	public static ItemsContainerList instance = null;

	
	public ItemsContainerList()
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
		yPositionHeightOffset = 30f;
		yPositionSpacer = 5f;
		
		// Relies on InventoryItemObjects having filled its dictionary in Awake before this Start
		// runs.
		GetItemList();
	}

	
	private void GetItemList()
	{
		ClearList();
		AddAllContainerItemObjects();
		ReAlignList();
	}
	
	private void AddAllContainerItemObjects()
	{
		foreach (KeyValuePair<long, InventoryItemPrefabProfile> item in InventoryItemObjects.instance.inventoryItemPrefabByID)
		{
			AddButtonToList(item.Key);
		}
	}

	public override void AddButtonToList(long passedObjectID)
	{
		if (InventoryItemObjects.instance.inventoryItemPrefabByID.ContainsKey(passedObjectID))
		{
			GameObject newButton = GameObject.Instantiate(buttonPrefab);
			newButton.transform.parent = targetParent.transform;
			newButton.transform.localScale = new Vector3(1f, 1f, 1f);
			newButton.name = InventoryItemObjects.instance.inventoryItemPrefabByID[passedObjectID].displayName;
			// The button's objectID is the prefab type ID, not an item's unique ID.
			ButtonCharacterObject newButtonInstance = newButton.AddComponent<ButtonCharacterObject>();
			newButtonInstance.objectID = passedObjectID;
			newButtonInstance.GetComponent<ButtonProperties>().label.text = InventoryItemObjects.instance.inventoryItemPrefabByID[passedObjectID].displayName;
			
			// The highlight text is set only when the highlight is a UILabel; any other kind of
			// highlight keeps its own content.
			if (newButtonInstance.GetComponent<ButtonProperties>().highlight != null && newButtonInstance.GetComponent<ButtonProperties>().highlight is UILabel)
			{
				(newButtonInstance.GetComponent<ButtonProperties>().highlight as UILabel).text = InventoryItemObjects.instance.inventoryItemPrefabByID[passedObjectID].displayName;
			}

			// Keyed by type ID, giving one button per registered type.
			listButtons[passedObjectID] = newButton;
		}
		else
		{
			Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID.ToString() + " is not in the dictionary");
		}
	}


}

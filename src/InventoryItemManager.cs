/*
 * Keeps a dictionary of inventory items keyed by unique ID, created from the prefab profiles
 * registered in InventoryItemObjects. AddInventoryItem needs that registry to exist and to know
 * the type ID; it then copies the display name, size and type ID into a new item. If either
 * condition fails, it only logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemManager : MonoBehaviour 
{
	
	public static InventoryItemManager instance = null;
	
	private InventoryItemPrefabProfile tempInventoryItemPrefabProfile;
	
	public Dictionary<long, InventoryItem> inventoryItems = new Dictionary<long, InventoryItem>();
	
	public InventoryItemManager()
	{
		
	}
	
	public void AddInventoryItem(long passedObjectID, long passedPrefabTypeID)
	{
		if (InventoryItemObjects.instance != null && InventoryItemObjects.instance.GetInventoryItemPrefabByID(passedPrefabTypeID) != null)
		{
			tempInventoryItemPrefabProfile = InventoryItemObjects.instance.GetInventoryItemPrefabByID(passedPrefabTypeID);
			InventoryItem newInventoryItem = new InventoryItem();
			newInventoryItem.displayName = tempInventoryItemPrefabProfile.displayName;
			newInventoryItem.size = tempInventoryItemPrefabProfile.size;
            newInventoryItem.prefabTypeID = tempInventoryItemPrefabProfile.prefabTypeID;
			newInventoryItem.uniqueID = passedObjectID;
			// An existing item with the same object ID is overwritten rather than duplicated.
			inventoryItems[passedObjectID] = newInventoryItem;
	
		}
		else
		{
			
			Debug.Log("either Object class instance or Object prefab type does not exist");
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
}

/*
 * Registers the inventory item prefab profiles set in the inspector and lets other code look them
 * up by type ID. Awake builds the lookup dictionary, so a lookup made before Awake runs finds
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemObjects : MonoBehaviour 
{
	public static InventoryItemObjects instance = null;

	public InventoryItemPrefabProfile[] inventoryItemPrefabs;

	public Dictionary<long, InventoryItemPrefabProfile> inventoryItemPrefabByID = new Dictionary<long, InventoryItemPrefabProfile>();
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		for(int i = 0; i < inventoryItemPrefabs.Length; i++)
		{
			if (inventoryItemPrefabs[i] != null)
			{
				// The serialized int ID is copied into the long field that serves as the key. Null
				// slots are skipped, and a duplicate ID makes Dictionary.Add throw.
				inventoryItemPrefabs[i].prefabTypeID = inventoryItemPrefabs[i]._prefabTypeID;
				inventoryItemPrefabByID.Add(inventoryItemPrefabs[i].prefabTypeID, inventoryItemPrefabs[i]);
			}
		}
		
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public InventoryItemPrefabProfile GetInventoryItemPrefabByID(long typeID)
	{
		if (inventoryItemPrefabByID == null)
		{
			Debug.LogError("inventoryItemObjectPrefabByID is not filled in");
			return null;
		}
		
		// An unknown type ID returns null, which the managers' AddInventoryItem checks before
		// using the profile.
		if (!inventoryItemPrefabByID.ContainsKey(typeID))
		{
			return null;
		}

		return inventoryItemPrefabByID[typeID];

	}
	
}

[Serializable]
public class InventoryItemPrefabProfile
{
	public int _prefabTypeID;
	public long prefabTypeID;
	public string displayName = string.Empty;
	public bool canUse = true;
	public bool canDrop = true;
	public bool isEnabledOnClient = true;
	/// <summary>
	/// Not serialized, so it keeps its initializer value of true rather than any saved value.
	/// </summary>
	[NonSerialized]
	public bool isEnabledOnServer = true;
	public int size = 10;
	public string description = string.Empty;
}

public class InventoryItem
{
	public long uniqueID;
	public long prefabTypeID;
	public string displayName = string.Empty;
	public int size = 10;
}

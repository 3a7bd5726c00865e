/*
 * Builds a table of custom texture profiles, each holding materials and a UI texture, keyed by
 * type id from an array filled in the inspector, and serves them through a static instance. As
 * with the character table, Awake copies the serialized int id into the long id, and unknown ids
 * fall back to id 10.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTextureObjects : MonoBehaviour
{
	public static CustomTextureObjects instance;

	public CustomTextureObjectPrefabProfile[] objectPrefabs;
	public Dictionary<long, CustomTextureObjectPrefabProfile> objectPrefabByID = new Dictionary<long, CustomTextureObjectPrefabProfile>();
		
	void Awake ()
	{
		instance = this;
		
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			if (objectPrefabs[i] != null)
			{
				// Dictionary.Add throws on a duplicate key, so each profile in the array needs a
				// distinct _prefabTypeID.
				objectPrefabs[i].prefabTypeID = objectPrefabs[i]._prefabTypeID;
				objectPrefabByID.Add(objectPrefabs[i].prefabTypeID, objectPrefabs[i]);
			}	
		}
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	public CustomTextureObjectPrefabProfile GetObjectPrefabByID (long typeID)
	{
		if (objectPrefabByID == null)
		{
			Debug.LogError("objectPrefabByID is not filled in");
			return null;
		}
		
		// Missing ids fall back to the entry with id 10; if that entry is also absent, the indexer
		// throws.
		if (!objectPrefabByID.ContainsKey(typeID))
		{
			return objectPrefabByID[10];	
		}
		
		return objectPrefabByID[typeID];
	}
}

[System.Serializable]
public class CustomTextureObjectPrefabProfile
{
	public string displayName = string.Empty;
	public string fileName = string.Empty;
	public int _prefabTypeID;
	[System.NonSerialized]
	public long prefabTypeID;
	public Material prefabObject;
	public bool isOwned = false;
	public Material uiMaterial; 
	public Texture2D uiTexture;
	public bool allowColorChange = false;
	[System.NonSerialized]
	public int ItemPremiumCost = 0;
	[System.NonSerialized]
	public int ItemVirtualCost = 0;
	[System.NonSerialized]
	public int ItemPremiumOriginalCost = 0;
	[System.NonSerialized]
	public int ItemVirtualOriginalCost = 0;
	[System.NonSerialized]
	public bool isFree = false;
	public bool isEnabledOnClient = true;
	[System.NonSerialized]
	public bool isEnabledOnServer = true;
	[System.NonSerialized]
	public string onSaleText = string.Empty;
}

/*
 * Builds a table of character prefab profiles keyed by type id from an array filled in the
 * inspector, and serves profiles by id through a static instance. Awake copies each profile's
 * serialized int id into its non-serialized long id before keying the table, so lookups only work
 * after Awake has run. Any id not in the table falls back to the profile with id 10.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterObjects : MonoBehaviour
{
	public static CharacterObjects instance;

	public CharacterObjectPrefabProfile[] characterObjectPrefabs;
	public Dictionary<long, CharacterObjectPrefabProfile> characterObjectPrefabByID = new Dictionary<long, CharacterObjectPrefabProfile>();
		
	void Awake ()
	{
		instance = this;
		
		for (int i = 0; i < characterObjectPrefabs.Length; i++)
		{
			if (characterObjectPrefabs[i] != null)
			{
				// The long id is not serialized, so it is filled from the int field each time the
				// component wakes; Dictionary.Add throws if two profiles share an id.
				characterObjectPrefabs[i].prefabTypeID = characterObjectPrefabs[i]._prefabTypeID;
				characterObjectPrefabByID.Add(characterObjectPrefabs[i].prefabTypeID, characterObjectPrefabs[i]);
			}	
		}
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	public CharacterObjectPrefabProfile GetCharacterObjectPrefabByID (long typeID)
	{
		if (characterObjectPrefabByID == null)
		{
			Debug.LogError("characterObjectPrefabByID is not filled in");
			return null;
		}
		
		// An unknown id returns the profile with id 10 instead; if no profile has id 10, the
		// indexer throws KeyNotFoundException.
		if (!characterObjectPrefabByID.ContainsKey(typeID))
		{
			return characterObjectPrefabByID[10];	
		}
		
		return characterObjectPrefabByID[typeID];
	}
}

[System.Serializable]
public class CharacterObjectPrefabProfile
{
	public string displayName = string.Empty;
	public string fileName = string.Empty;
	public int _prefabTypeID;
	[System.NonSerialized]
	public long prefabTypeID;
	public GameObject prefabObject;
	public bool isOwned = false;
	public GameObject uiModel3D; 
	public string characterImageName = string.Empty;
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

/*
 * Loads custom maps stored in the PlayerIO BigDB table "MapsC" into the running game, and fills
 * customMapProfiles with the maps a player can pick from. InGameLoadMap fetches one map record and
 * hands it to the InGameLoadMapContinued coroutine. The coroutine rebuilds each stored object
 * through BuilderActions, one per frame, and pushes progress to LoadingManager.
 * RequestLoadPlayableMapsList issues two independent range queries, one for the player's own maps
 * and one for a short list of public maps, and each callback refreshes InGameMapWin's list from
 * customMapProfiles. RequestSetMap passes InGameMapWin's current selection on to GameManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PlayerIOClient;

public class InGameCustomMapLoader : MonoBehaviour
{
	
	public static InGameCustomMapLoader instance = null;
	
	public GameObject ParentToDelete;
	
	/// <summary>
	/// Keyed by map ID. The list queries add or overwrite entries but nothing here removes them,
	/// and InGameMapWin accepts only selections found in this dictionary.
	/// </summary>
	public Dictionary<long, CustomMapProfile> customMapProfiles = new Dictionary<long, CustomMapProfile>();
	
	private int totalObjects = 0;
	private int currentObjectTotal = 0;
	private float currentPercent = 0f;
	private int floorLevels = 1;
	
	public InGameCustomMapLoader()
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
		
	}
	
	public void RequestSetMap()
	{
		GameManager.instance.SetMap(InGameMapWin.instance.selectedMapID);
	}
	
	public void InGameLoadMap(long passedMapID)
    {
        if (GameManager.instance != null)
        {
			// The record key is the map ID as a string. Loading is asynchronous, so the work
			// continues in the callback, and a null result only logs.
			GameManager.instance.pioCurrentLoginClient.BigDB.Load("MapsC", passedMapID.ToString(),
			delegate(DatabaseObject result)
		    {
			    if (result != null)
			    {
			    	DatabaseArray mObjects = result.GetArray("O");
			    	
			    	Debug.Log("InGameLoadMap passedMapID = " + passedMapID.ToString() + " , mObjects.Count = " + mObjects.Count.ToString());
			    	// The object array is rebuilt in a coroutine so that loading spreads over
			    	// frames instead of blocking a single one.
			    	StartCoroutine(InGameLoadMapContinued(passedMapID, result, mObjects));
					
			    }
		    	else
		    	{
		    		Debug.Log("Failed Loading Map");
		    	}
		    }); 
        }       
    }
	
	public IEnumerator InGameLoadMapContinued(long passedMapID, DatabaseObject result, DatabaseArray mObjects)
	{
		
		// Counters are reset on each run so that a second load starts its progress at 0%.
		totalObjects = mObjects.Count;
		currentObjectTotal = 0;
		currentPercent = 0f;
		LoadingManager.instance.UpdateLoadingPercent(0f, Localization.Get("Loading") + " " + LoadingManager.instance.currentMapName + " 0%");

		PlayManager.instance.customMapID = passedMapID;
		// "T" is optional; when the record lacks it, favoriteTotal is not assigned here.
		if (result.Contains("T"))
		{
			PlayManager.instance.favoriteTotal = result.GetInt("T");
		}

		PlayManager.instance.customMapName = result.GetString("N");

		for (int b = 0; b < mObjects.Count; b++)
		{
    		DatabaseObject mo = mObjects.GetObject(b);

    		MapObject newMapObject = new MapObject();
    		newMapObject.objectID = mo.GetLong("I");
    		newMapObject.prefabTypeID = mo.GetInt("T");
    		newMapObject.objectName = mo.GetString("N");
			newMapObject.isLocked = mo.GetBool("L");
			
			if (mo.Contains("R"))
			{
				newMapObject.hasRoofAccess = mo.GetBool("R");
			}
			
			// Reset to 1 for every object so that a record without an "S" value gets one floor
			// instead of the previous object's count.
			floorLevels = 1;
			if (mo.Contains("S"))
			{
				floorLevels = mo.GetInt("S");
			}			
			newMapObject.floorLevels = floorLevels;
			
			BuilderActions.instance.AddMapObject(newMapObject.objectID, newMapObject.objectName, newMapObject.prefabTypeID, newMapObject.isLocked, newMapObject.floorLevels, newMapObject.hasRoofAccess, mo.GetFloat("X"), mo.GetFloat("Y"), mo.GetFloat("Z"), mo.GetFloat("U"), mo.GetFloat("V"), mo.GetString("F"));
			// Floor levels are applied a second time only if AddMapObject actually registered the
			// object under its ID.
			if (BuilderActions.instance.mapObjects.ContainsKey(newMapObject.objectID))
			{
				BuilderActions.instance.UpdateFloorLevels(newMapObject.objectID, newMapObject.floorLevels);
			}
			// WaitForSeconds waits at least until the next frame, so each object costs at least
			// one frame and the loading display can redraw between objects.
			yield return new WaitForSeconds(0.001f);
			currentObjectTotal++;
			
			
			// Percent done after this object: for example, 1 of 3 objects gives 33.33, which the
			// N0 format shows as "33%".
			currentPercent = ((float)currentObjectTotal / (float)totalObjects) * 100f;
			LoadingManager.instance.UpdateLoadingPercent(currentPercent, Localization.Get("Loading") + " " + LoadingManager.instance.currentMapName + " " + string.Format("{0:N0}%", currentPercent));
		}

		// Once all objects exist, static batching runs if a batcher is present. The menu then
		// switches to the deploy screen and ParentToDelete is destroyed.
		if (StaticBatcher.instance != null)
		{
			StaticBatcher.instance.BatchObjects();
		}
		
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
		
		if (ParentToDelete != null)
		{
			Destroy(ParentToDelete);
		}
		

	}
	


	public void RequestLoadPlayableMapsList()
	{
		if (GameManager.instance != null && InGameMapWin.instance != null)
		{
			// Guests skip the query for their own maps and get only the public list below.
			if (GameManager.isLoggedInAsGuest == false)
			{
				// Range query on the "UIndex" index from yourPlayerID to yourPlayerID, so only
				// records whose index value equals that player ID, at most 100 of them.
				GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsC", "UIndex", 
				null, GameManager.yourPlayerID, GameManager.yourPlayerID, 100,
				delegate(DatabaseObject[] resultArray)
			    {
			    	if (resultArray != null)
			    	{
			    		foreach (DatabaseObject data in resultArray)
					    {
					    	// Maps that fail BuilderUtils.MeetsBuilderVersion are left out of the
					    	// list.
					    	if (BuilderUtils.MeetsBuilderVersion(data.GetInt("V")) == true)
					    	{
			   				 	CustomMapProfile newMap = new CustomMapProfile(); 
						    	newMap.mapID = data.GetLong("I");
						    	newMap.mapName = data.GetString("N");
								newMap.mapCreator = data.GetString("U");
								newMap.mapBuilderVer = data.GetInt("V");
						    	newMap.mapGameMode = (GameManager.GameModeTypes)data.GetInt("M");
						    	newMap.mapIsPublic = data.GetBool("P");
						    	newMap.mapCreationDate = data.GetDateTime("D");
								newMap.mapUpdateDate = data.GetDateTime("E");
								newMap.mapUseCount = data.GetInt("C");
						    	// Writing by map ID replaces any profile already stored for that
						    	// map.
						    	customMapProfiles[newMap.mapID] = newMap;
					    	}
					    }
					    
					    if (InGameMapWin.instance != null)
						{
				    		InGameMapWin.instance.UpdateEdittableMapsListDisplay();
						}
			    	}		    
			    },
			    delegate(PlayerIOError error)
			    {
			        Debug.Log("failed = " + error.ToString()); 
			    }); 
			}

			// Runs whether or not the own-maps query ran or has finished, and the two callbacks
			// can arrive in either order. With no range bounds, it returns at most 20 records from
			// the "CIndex" index.
			GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsC", "CIndex",
			null, null, null, 20,
			delegate(DatabaseObject[] resultArray)
		    {
		    	if (resultArray != null)
		    	{
		    		foreach (DatabaseObject data in resultArray)
				    {
				    	// A map from this query is added only if it is not already listed, is not
				    	// named "New Map", has a use count above 1, meets the builder version and
				    	// is public. A map whose ID is already present keeps its earlier profile.
				    	if (customMapProfiles.ContainsKey(data.GetLong("I")) == false && data.GetString("N") != "New Map" && data.GetInt("C") > 1 && BuilderUtils.MeetsBuilderVersion(data.GetInt("V")) == true && data.GetBool("P") == true)
				    	{
		   				 	CustomMapProfile newMap = new CustomMapProfile(); 
					    	newMap.mapID = data.GetLong("I");
					    	newMap.mapName = data.GetString("N");
					    	newMap.mapCreator = data.GetString("U");
							newMap.mapBuilderVer = data.GetInt("V");
					    	newMap.mapGameMode = (GameManager.GameModeTypes)data.GetInt("M");
					    	newMap.mapIsPublic = data.GetBool("P");
					    	newMap.mapCreationDate = data.GetDateTime("D");
							newMap.mapUpdateDate = data.GetDateTime("E");
							newMap.mapUseCount = data.GetInt("C");
					    	customMapProfiles[newMap.mapID] = newMap;
				    	}
						
						if (InGameMapWin.instance != null)
						{
				    		InGameMapWin.instance.UpdateEdittableMapsListDisplay();
						}
				    }
		    	}		    
		    },
		    delegate(PlayerIOError error)
		    {
		        Debug.Log("failed = " + error.ToString()); 
		        
		    }); 
		}	
	}
	
	
	
}

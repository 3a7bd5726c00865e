/*
 * Builds a fixed catalogue of map profiles in Start and answers lookups by id string, numeric id
 * or list position. Playable maps and map-builder maps are kept apart. Each set is stored twice in
 * static collections: a dictionary keyed by the decimal id string and a list in creation order.
 * Numeric-id dictionaries live on the instance, which is reached through the static instance field
 * set in Awake. The static getters log and return null for an unknown id, so they only yield
 * profiles after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour 
{	
    /// <summary>
    /// Playable maps keyed by the id's decimal string, so 17 is stored under "17". Being static,
    /// the contents outlive any single MapManager.
    /// </summary>
    public static Dictionary<string, MapProfile> mapProfiles = new Dictionary<string, MapProfile>();
    /// <summary>
    /// Holds the same profile objects as mapProfiles, in creation order. The ByArrayID getters
    /// index into this list.
    /// </summary>
    public static List<MapProfile> mapProfileList = new List<MapProfile>();
    public static Dictionary<string, MapProfile> mapProfilesEdit = new Dictionary<string, MapProfile>();
    public static List<MapProfile> mapProfileListEdit = new List<MapProfile>();
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
	/// is destroyed.
	/// </summary>
	public static MapManager instance;
    private long tempMapID;
    /// <summary>
    /// Both numeric-id dictionaries are filled at the end of each block in Start. They hold
    /// references to the objects already in the string tables.
    /// </summary>
    public Dictionary<long, MapProfile> mapProfilesByID = new Dictionary<long, MapProfile>();
    public Dictionary<long, MapProfile> mapProfilesEditByID = new Dictionary<long, MapProfile>();
    private string tempMapIDString = string.Empty;
    private void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
		instance = null;
    }
	
	/// <summary>
	/// Each block follows the same order: create the profile, which registers it under its id
	/// string; then fetch it by that string to set the mode, player counts and icon; then copy the
	/// reference into the numeric dictionary. Fetching before creating returns null, and the
	/// chained member access then throws.
	/// </summary>
	private void Start()
	{
        tempMapIDString = string.Empty;
        tempMapID = 18;
        tempMapIDString = tempMapID.ToString();
        // This is the only map-builder profile. It goes into the edit tables, so the following
        // lines read it with GetMapProfileEdit.
        CreateMapProfileEdit(tempMapID, "Map Builder", "Editor_TeamDeathmatch", "Small", "DP1_Intro", 110);
        GetMapProfileEdit(tempMapIDString).gameMode = GameManager.GameModeTypes.TDM;           
        // availableMaxPlayersList keeps insertion order and is not sorted. Here it reads 1, 2, 3,
        // 4, while for id 17 below it reads 40, 24, 32.
        GetMapProfileEdit(tempMapIDString).availableMaxPlayersList.Add(1);           
        GetMapProfileEdit(tempMapIDString).availableMaxPlayersList.Add(2);           
        GetMapProfileEdit(tempMapIDString).availableMaxPlayersList.Add(3);           
        GetMapProfileEdit(tempMapIDString).availableMaxPlayersList.Add(4);           
        GetMapProfileEdit(tempMapIDString).mapImageName = "MapBuilderSelectionIcon"; 
        // Indexing by the same string returns the object just created, so both dictionaries share
        // one instance and a change made through either is seen through the other.
        mapProfilesEditByID[tempMapID] = mapProfilesEdit[tempMapIDString];
        
        tempMapID = 17;
        tempMapIDString = tempMapID.ToString();
        // Playable maps are appended in the order created here, which fixes their list positions:
        // 17 is index 0, 14 is 1, 10 is 2, 20 is 3, 19 is 4, 15 is 5, 12 is 6, 13 is 7, 16 is 8
        // and 11 is 9.
        CreateMapProfile(tempMapID, "Zombie Mountains", "ZombieMountains", "Medium", "ITC_Zombie", 114);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.SurvivalMMO;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(40);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(24);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(32);
        GetMapProfile(tempMapIDString).mapImageName = "ZombieInfestedJungleSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];

        tempMapID = 14;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "Zombie Manor", "Manor", "Medium", "ScaryHaunt", 105);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.COOPSurvivalMMO;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(1);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(3);
        GetMapProfile(tempMapIDString).mapImageName = "ManorSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 10;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "Zombie City", "ZombieCity", "Large", "ITC_Zombie", 215);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.SurvivalMMO;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(40);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(24);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(32);
        GetMapProfile(tempMapIDString).mapImageName = "ZombieCitySelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];

        tempMapID = 20;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "Paradise City", "ParadiseCity", "Medium", "ITC_Zombie", 102);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.FFA;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(40);
        GetMapProfile(tempMapIDString).mapImageName = "ParadiseCitySelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];

        tempMapID = 19;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "Custom Map", "Editor_TeamDeathmatch", "Small", "DP1_Intro", 109);
        GetMapProfile(tempMapIDString).isCustomShell = true;
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.TDM;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).mapImageName = "CustomMapSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 15;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "The Streets", "Streets", "Small", "DP1_Intro", 108);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.TDM;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).mapImageName = "TheStreetsSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 12;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "The Fire Station", "FireStation", "Small", "DP1_Intro", 109);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.TDM;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).mapImageName = "TheFireStationSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 13;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "Hill Valley", "HillValley", "Medium", "DP1_Intro", 111);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.CTP;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(32);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(24);
        GetMapProfile(tempMapIDString).mapImageName = "HillValleySelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 16;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "The Police Station", "PoliceStation", "Small", "DP1_Intro", 109);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.CTP;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).mapImageName = "PoliceStationSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
        
        tempMapID = 11;
        tempMapIDString = tempMapID.ToString();
        CreateMapProfile(tempMapID, "The Docks Classic", "Dockyard", "Small", "DP1_Intro", 108);
        GetMapProfile(tempMapIDString).gameMode = GameManager.GameModeTypes.TDM;
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(16);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(2);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(4);
        GetMapProfile(tempMapIDString).availableMaxPlayersList.Add(8);
        GetMapProfile(tempMapIDString).mapImageName = "TheDocksSelectionIcon";
        mapProfilesByID[tempMapID] = mapProfiles[tempMapIDString];
	}

	/// <summary>
	/// Fills a new MapProfile and registers it in both playable collections. Fields not passed in,
	/// such as gameMode and the player list, keep MapProfile's defaults until Start sets them.
	/// </summary>
	private void CreateMapProfile(long passedMapID, string passedMapName, string passedSceneName, string passedMapSize, string passedSongName, int passedMapVersionNumber)
    {
        MapProfile newMapProfile = new MapProfile();
	    newMapProfile.mapID = passedMapID.ToString();
        newMapProfile.mapIDLong = passedMapID;
	    newMapProfile.mapVersionNumber = passedMapVersionNumber;
        newMapProfile.mapName = passedMapName;
	    newMapProfile.sceneName = passedSceneName;
	    newMapProfile.mapSize = passedMapSize;
	    newMapProfile.songName = passedSongName;	

	    // The list always receives the new object, while the dictionary indexer replaces any
	    // profile already stored under the same string. A repeated id therefore leaves two list
	    // entries but only one dictionary entry.
	    mapProfileList.Add(newMapProfile);
	    mapProfiles[passedMapID.ToString()] = newMapProfile;
	}

    /// <summary>
    /// Builds the profile the same way as CreateMapProfile, but stores it only in the map-builder
    /// collections.
    /// </summary>
    private void CreateMapProfileEdit(long passedMapID, string passedMapName, string passedSceneName, string passedMapSize, string passedSongName, int passedMapVersionNumber)
    {
        MapProfile newMapProfile = new MapProfile();
        newMapProfile.mapID = passedMapID.ToString();
        newMapProfile.mapIDLong = passedMapID;
        newMapProfile.mapVersionNumber = passedMapVersionNumber;
        newMapProfile.mapName = passedMapName;
        newMapProfile.sceneName = passedSceneName;
        newMapProfile.mapSize = passedMapSize;
        newMapProfile.songName = passedSongName;

        mapProfileListEdit.Add(newMapProfile);
        mapProfilesEdit[passedMapID.ToString()] = newMapProfile;
    }

	/// <summary>
	/// Tries the table chosen by isMapBuilder first, and the other table only if that lookup
	/// throws. A missing key does not throw, because both getters log and return null. So an
	/// unknown id returns null without the second table being searched.
	/// </summary>
	public static MapProfile GetMapProfile(string passedMapID, bool isMapBuilder = false)
	{
        try
        {
            if (isMapBuilder) { return GetMapProfileEdit(passedMapID); }
            return GetMapProfileGame(passedMapID);
        }
        catch
        {
            if (!isMapBuilder) { return GetMapProfileEdit(passedMapID); }
            return GetMapProfileGame(passedMapID);
        }				
	}

    public static MapProfile GetMapProfileGame(string passedMapID)
    {
	    if (!mapProfiles.ContainsKey(passedMapID))
	        {
		        Debug.Log("Error: The key '" + passedMapID + "' does not exit");
		        return null;
	        }

	    return mapProfiles[passedMapID];
	}

    public static MapProfile GetMapProfileEdit(string passedMapID)
    {
        if (!mapProfilesEdit.ContainsKey(passedMapID))
        {
            Debug.Log("Error: The key '" + passedMapID + "' does not exit");
            return null;
        }

        return mapProfilesEdit[passedMapID];
    }

    /// <summary>
    /// passedIsCustomMap chooses the list: true reads the map-builder list and false reads the
    /// playable list. Positions follow creation order in Start, so index 0 gives id 18 in the
    /// builder list and id 17 in the playable list.
    /// </summary>
    public static MapProfile GetMapProfileByArrayID(int passedArrayID, bool passedIsCustomMap = false)
    {
        if (passedIsCustomMap) { return GetMapProfileEditByArrayID(passedArrayID); }
        return GetMapProfileGameByArrayID(passedArrayID);
    }

    /// <summary>
    /// Indexes the list directly with no range check. A negative index, or one equal to or above
    /// the count, throws ArgumentOutOfRangeException instead of returning null.
    /// </summary>
    public static MapProfile GetMapProfileGameByArrayID(int passedArrayID)
    {
        return mapProfileList[passedArrayID];
    }

    public static MapProfile GetMapProfileEditByArrayID(int passedArrayID)
    {
        return mapProfileListEdit[passedArrayID];
    }


}

/*
 * Keeps its own map catalogue, separate from MapManager's, keyed by map name rather than numeric
 * id. Playable and map-builder profiles each go into a static dictionary for lookup and a static
 * list in insertion order. The static getters log and return null for an unknown name. Start has
 * an empty body, so nothing is added when the component starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManagerCustom : MonoBehaviour 
{	
	
	public static Dictionary<string, MapProfile> mapProfiles = new Dictionary<string, MapProfile>();
    public static List<MapProfile> mapProfileList = new List<MapProfile>();
    public static Dictionary<string, MapProfile> mapProfilesEdit = new Dictionary<string, MapProfile>();
    public static List<MapProfile> mapProfileListEdit = new List<MapProfile>();
    /// <summary>
    /// Unity serializes public Texture2D fields, so these icons can be assigned in the Inspector.
    /// </summary>
    public Texture2D noImageSelectionIcon;
	public Texture2D theDocksSelectionIcon;
	public Texture2D hillValleySelectionIcon;
	public Texture2D infestedMountainsSelectionIcon;
	
	private void Start()
	{
	}

	/// <summary>
	/// Uses the map name as both mapID and dictionary key. Every profile gets the same player
	/// counts, in the order 24, 32, 48, 8, 16. A repeated name replaces the dictionary entry but
	/// adds a second list entry.
	/// </summary>
	private void CreateMapProfile(string passedMapName, string passedSceneName, string passedMapSize, string passedSongName, Texture2D passedMapSelectionIcon)
       {
           MapProfile newMapProfile = new MapProfile();
		newMapProfile.mapID = passedMapName;
		newMapProfile.sceneName = passedSceneName;
		newMapProfile.mapSize = passedMapSize;
		newMapProfile.songName = passedSongName;
		newMapProfile.mapSelectionIcon = passedMapSelectionIcon;
		newMapProfile.availableMaxPlayersList.Add(24);
		newMapProfile.availableMaxPlayersList.Add(32);
		newMapProfile.availableMaxPlayersList.Add(48);
		newMapProfile.availableMaxPlayersList.Add(8);
		newMapProfile.availableMaxPlayersList.Add(16);

		mapProfileList.Add(newMapProfile);
		mapProfiles[passedMapName] = newMapProfile;
	}
	
	public static MapProfile GetMapProfile(string passedMapName)
	{
		if (!mapProfiles.ContainsKey(passedMapName)) {
			Debug.Log("Error: The key '" + passedMapName + "' does not exit");
			return null;
		}
		
		return mapProfiles[passedMapName];
	}

	/// <summary>
	/// Works the same way as CreateMapProfile, but stores into the map-builder collections.
	/// </summary>
	private void CreateMapProfileEdit(string passedMapName, string passedSceneName, string passedMapSize, string passedSongName, Texture2D passedMapSelectionIcon)
    {
        MapProfile newMapProfile = new MapProfile();
        newMapProfile.mapID = passedMapName;
        newMapProfile.sceneName = passedSceneName;
        newMapProfile.mapSize = passedMapSize;
        newMapProfile.songName = passedSongName;
        newMapProfile.mapSelectionIcon = passedMapSelectionIcon;
        newMapProfile.availableMaxPlayersList.Add(24);
        newMapProfile.availableMaxPlayersList.Add(32);
        newMapProfile.availableMaxPlayersList.Add(48);
        newMapProfile.availableMaxPlayersList.Add(8);
        newMapProfile.availableMaxPlayersList.Add(16);

        mapProfileListEdit.Add(newMapProfile);
        mapProfilesEdit[passedMapName] = newMapProfile;
    }

    public static MapProfile GetMapProfileEdit(string passedMapName)
    {
        if (!mapProfilesEdit.ContainsKey(passedMapName))
        {
            Debug.Log("Error: The key '" + passedMapName + "' does not exit");
            return null;
        }

        return mapProfilesEdit[passedMapName];
    }
}

/*
 * Loads, lists and saves builder custom maps through GameManager and the PlayerIO BigDB client.
 * RequestLoadEdittableMapsList fills customMapProfiles with the player's maps, keyed by map id.
 * RequestBuilderLoadMap then reads that dictionary for the map selected in MapWin, so the list
 * must be loaded before a map is opened. Saving writes the current profile under either a new
 * time-based id or the selected map's id, then stores a screenshot under that same id.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerIOClient;

public class CustomMapLoader : MonoBehaviour
{
	public static CustomMapLoader instance;
	public Dictionary<long, CustomMapProfile> customMapProfiles = new Dictionary<long, CustomMapProfile>();
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	public void RequestBuilderLoadMap ()
	{
		// An id of 0 means no map is selected; a selected id must also be in customMapProfiles, or
		// the indexer below throws.
		if (GameManager.instance != null && MapWin.instance.selectedMapID != 0)
		{
			Debug.Log("MapWin.instance.selectedMapID = " + MapWin.instance.selectedMapID);
			// load all other data from the server
			GameManager.instance.LoadMap(MapWin.instance.selectedMapID);
			// The chosen map's profile becomes the current one, so a later Save goes to its id.
			BuilderManager.instance.currentMapProfile = customMapProfiles[MapWin.instance.selectedMapID];
			BuilderManager.instance.currentMapIsNew = false;
			MapWin.instance.SetSubContentMain();
			// now load the builder map screenshots
			if (ScreenshotController.instance != null)
			{
				ScreenshotController.instance.LoadBuilderMapScreenshots(MapWin.instance.selectedMapID);
			}
		}
	}
	
	public void RequestLoadEdittableMapsList ()
	{
		if (GameManager.instance != null)
		{
			// Reads up to 50 rows from MapsC through the UIndex index, with both ends of the range
			// set to the player's id, so only this player's maps come back.
			GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsC", "UIndex", null, GameManager.yourPlayerID, GameManager.yourPlayerID, 50, (DatabaseObject[] resultArray) =>
			{
				if (resultArray != null)
				{
					// The list is cleared only when a result arrives, so an error, which is only
					// logged, leaves the previous list in place.
					customMapProfiles.Clear();
					
					foreach(DatabaseObject dbo in resultArray)
					{
						// Maps whose version fails MeetsBuilderVersion are skipped and never
						// appear in the list.
						if (BuilderUtils.MeetsBuilderVersion(dbo.GetInt("V")))
						{
							CustomMapProfile newProfile = new CustomMapProfile();
							newProfile.mapID = dbo.GetLong("I");
							newProfile.mapName = dbo.GetString("N");
							newProfile.mapCreator = dbo.GetString("U");
							newProfile.mapBuilderVer = dbo.GetInt("V");
							newProfile.mapGameMode = (GameManager.GameModeTypes)dbo.GetInt("M");
							newProfile.mapIsPublic = dbo.GetBool("P");
							newProfile.mapCreationDate = dbo.GetDateTime("D");
							newProfile.mapUpdateDate = dbo.GetDateTime("E");
							customMapProfiles[newProfile.mapID] = newProfile;
						}
					}
					MapWin.instance.UpdateEdittableMapsListDisplay();
				}
			},
			(PlayerIOError error) =>
			{
				Debug.Log("failed = " + error);
			});
		}
	}
	
	public void RequestSaveMapAsNew ()
	{
		// A new map's id is the current time in milliseconds since the epoch.
		RequestBuilderSaveMap(BuilderUtils.GetTotalMillisecondsSinceEpoch());
	}
	
	public void RequestSaveMapAs ()
	{
		RequestBuilderSaveMap(MapWin.instance.selectedMapID);
	}
	
	public void RequestBuilderSaveMap (long passedSaveMapID)
	{
		if (GameManagerMenu.thisInstance != null)
		{
			Debug.Log("RequestBuilderSaveMap = " + passedSaveMapID);
			// Guests are refused before any save or screenshot call is made.
			if (GameManager.isLoggedInAsGuest == false)
			{
				GameManager.instance.SaveMap(passedSaveMapID, BuilderManager.instance.currentMapProfile.mapName, BuilderManager.instance.currentMapProfile.mapGameMode, BuilderManager.instance.currentMapProfile.mapBuilderVer, BuilderManager.instance.currentMapProfile.mapIsPublic);

				BuilderManager.instance.currentMapIsNew = false;
				// A later plain Save goes to the id saved under here.
				BuilderManager.instance.currentMapProfile.mapID = passedSaveMapID;
				MapWin.instance.SetSubContentMain();
				ScreenshotController.instance.SaveMapScreenShot(passedSaveMapID);
			}
			else
			{
				Debug.Log ("YOU ARE A GUEST, YOU CANNOT SAVE");
			}
		}
	}
}

[System.Serializable]
public class CustomMapProfile
{
	public long mapID = 0;
	public string mapName = "New Map";
	public int mapUseCount = 0;
	public GameManager.GameModeTypes mapGameMode = GameManager.GameModeTypes.TDM;
	public System.DateTime mapCreationDate;
	public System.DateTime mapUpdateDate;
	public bool mapIsPublic = true;
	public int mapBuilderVer = 100;
	public string mapCreator = string.Empty;
}

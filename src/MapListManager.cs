/*
 * Drives the map browser list. Each category (standard, top, new, updated, favorites, my maps)
 * first resets the shared MapList UI and the MapListObjects dictionaries. The standard list is
 * then filled by copying locally held profiles. The other categories fill it from an asynchronous
 * BigDB LoadRange query, whose callback turns each row's short property letters into a MapProfile
 * and adds one list button per map. currentCustomMapListType is set before each query and checked
 * again in the callback, so a late reply for a category the user has already left is dropped. The
 * paging buttons relabel the range and reload the current category through
 * UpdateCurrentCustomMapList.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayerIOClient;

public class MapListManager : MonoBehaviour {
	
	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy; it is null before Awake runs and after
	/// the component is destroyed.
	/// </summary>
	public static MapListManager instance;
	
	//HOOKUPS
	public UIScrollView targetScrollView;
	[System.NonSerialized]
	public bool firstResultRecorded;
	/// <summary>
	/// Recomputed by IsMapBuilderCategoryCheck at the start of every list update. It decides
	/// whether the range options panel is shown, and it is passed to MapManager.GetMapProfile when
	/// the template profile is fetched.
	/// </summary>
	private bool isMapBuilderCategory = false;
	public UILabel mapRangeLabel;
	[System.NonSerialized]
	public int minMapRangeMultiplier = 0;
	[System.NonSerialized]
	public int paginationDirection = 0;
	[System.NonSerialized]
	public long shellMapID = 19;
	[System.NonSerialized]
	public long paginationCurrentPreviousStart = 9999;
	[System.NonSerialized]
	public int mapRangeAmount = 10;
	[System.NonSerialized]
	public CustomMapListType currentCustomMapListType = CustomMapListType.TopMaps;
	public GameObject mapRangeSubMenuParent;
	public GameObject mapRangeOptionsParent;
	public UIToggle standardToggle;
	public UIToggle topToggle;
	public UIToggle newToggle;
	public UIToggle updatedToggle;
	public UIToggle myFavoritesToggle;
	public UIToggle myMapsToggle;
	/// <summary>
	/// SetMapListPagination writes an entry with the indexer, so reusing a key replaces the old
	/// entry instead of throwing.
	/// </summary>
	public Dictionary<int, MapListPaginationIndex> paginationIndex = new Dictionary<int, MapListPaginationIndex>(); //start, end index for dictionary query pagination
	[System.NonSerialized]
	public bool checkedIfGuest;
	
	void Awake() {
		instance = this;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	/// <summary>
	/// Runs its body once per component lifetime. For guest logins it hides the favorites and
	/// my-maps toggles, because both lists depend on the player's ID.
	/// </summary>
	void CheckIfGuest() {
		if (!checkedIfGuest) {
			checkedIfGuest = true;
			if (GameManager.isLoggedInAsGuest) {
				myFavoritesToggle.gameObject.SetActive(false);
				myMapsToggle.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The standard list needs no server query; it is built from the profile dictionaries
	/// MapManager already holds.
	/// </summary>
	public void UpdateStandardMapList() {
		standardToggle.value = true;
		MapList.instance.DestroyMapScreenshots();
		if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps) {
			// Copies the dictionary instead of sharing it. When a custom list later calls Clear on
			// mapListObjectsByID, it empties this copy and leaves MapManager's own dictionary
			// intact.
			MapListObjects.instance.mapListObjectsByID = new Dictionary<long, MapProfile>(MapManager.instance.mapProfilesEditByID);
		} else {
			MapListObjects.instance.mapListObjectsByID = new Dictionary<long, MapProfile>(MapManager.instance.mapProfilesByID);
		}
		MapList.instance.GetList();

		IsMapBuilderCategoryCheck();
		currentCustomMapListType = CustomMapListType.Standard;
		// Every category switch collapses the range submenu.
		mapRangeSubMenuParent.SetActive(false);
		// Here the options panel is also hidden on builder screens. The custom lists only ever
		// turn it on, so on builder screens they leave it in whatever state it already had.
		if (isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(false);
		} else {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
	}
	
	/// <summary>
	/// Only the five server-backed categories have a branch. While Standard is current, paging
	/// changes the label and nothing else.
	/// </summary>
	public void UpdateCurrentCustomMapList() {
		if (currentCustomMapListType == CustomMapListType.TopMaps) {
			UpdateCustomMapListTopMaps();
		} else if (currentCustomMapListType == CustomMapListType.CreatedMaps) {
			UpdateCustomMapListCreatedMaps();
		} else if (currentCustomMapListType == CustomMapListType.UpdatedMaps) {
			UpdateCustomMapListUpdatedMaps();
		} else if (currentCustomMapListType == CustomMapListType.MyMaps) {
			UpdateCustomMapListMyMaps();
		} else if (currentCustomMapListType == CustomMapListType.FavoriteMaps) {
			UpdateCustomMapListFavoriteMaps();
		}
	}
	
	/// <summary>
	/// Stores a fresh start/end pair under targetIndex.
	/// </summary>
	public void SetMapListPagination(int targetIndex, long start, long end) { //paging, uses start and end index, although serverside filters must construct in specific way with short properties
		MapListPaginationIndex newIndexEntry = new MapListPaginationIndex();
		newIndexEntry.currentStart = start;
		newIndexEntry.currentEnd = end;
		paginationIndex[targetIndex] = newIndexEntry;
	}
	
	/// <summary>
	/// Also triggers the one-time guest check, so the first list update of any kind hides the
	/// guest-only toggles.
	/// </summary>
	public void IsMapBuilderCategoryCheck() {
		CheckIfGuest();
		if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps ||
			GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions ||
			GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerList) {
			// These three builder screens count as the builder category; every other screen does
			// not.
			isMapBuilderCategory = true;
		} else {
			isMapBuilderCategory = false;
		}
	}
	
	/// <summary>
	/// Clears the screenshots, buttons, ID map and name cache before querying, so each query fills
	/// an empty list. The category is set before the request is sent, so the callback guard can
	/// recognise its own reply.
	/// </summary>
	public void UpdateCustomMapListFavoriteMaps() { //my favorites
		
		if (!myFavoritesToggle.value) {
			myFavoritesToggle.value = true;
		}
			
		IsMapBuilderCategoryCheck();
		MapList.instance.DestroyMapScreenshots();
		MapList.instance.ClearList();
		MapListObjects.instance.mapListObjectsByID.Clear();
		MapListObjects.instance.nameCache.Clear();
		currentCustomMapListType = CustomMapListType.FavoriteMaps;
		mapRangeSubMenuParent.SetActive(false);
		if (!isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
		
		Debug.Log("Requesting Favorite Maps");

		// Reads up to 50 rows from the favorites table through "OIndex", with the player's ID as
		// the fixed index value and no start or stop bound.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsCFavs", "OIndex", new object[]{ GameManager.yourPlayerID }, null,null,50, delegate(DatabaseObject[] resultArray) {
            
            // A null result, or a reply that arrives after the user switched category, is ignored.
            if (resultArray != null && currentCustomMapListType == CustomMapListType.FavoriteMaps) {
				
				foreach (DatabaseObject dbObject in resultArray) {
					
					// Skips map IDs already in the list.
					if (!MapListObjects.instance.mapListObjectsByID.ContainsKey(dbObject.GetLong("I"))) {
						
						// Rows named exactly "New Map" are never shown.
						if (dbObject.GetString("N") != "New Map") {
							
							// The first accepted row with a given name wins, so a later map with
							// the same name is skipped even if its ID differs.
							if (!MapListObjects.instance.nameCache.ContainsKey(dbObject.GetString("N"))) {
								
								// Rows whose builder version fails
								// BuilderUtils.MeetsBuilderVersion are dropped.
								if (BuilderUtils.MeetsBuilderVersion(dbObject.GetInt("V"))) {
						
									// Only public rows are listed.
									if (dbObject.GetBool("P")) {
										//shortcut serverside database property letters to remove info that isn't needed upon query and save bandwidth
										MapProfile newMapFile = new MapProfile(MapManager.GetMapProfile(shellMapID.ToString(), isMapBuilderCategory)); //this is necessary in registering many values for our map profile
										newMapFile.customMapID = dbObject.GetLong("I");
										newMapFile.mapName = dbObject.GetString("N");
										newMapFile.mapCreator = dbObject.GetString("U");
										newMapFile.mapBuilderVer = dbObject.GetInt("V");
										newMapFile.gameMode = (GameManager.GameModeTypes)(dbObject.GetInt("M"));
										newMapFile.mapIsPublic = dbObject.GetBool("P");
										newMapFile.mapCreationDate = dbObject.GetDateTime("D");
										newMapFile.mapUpdateDate = dbObject.GetDateTime("E");
										newMapFile.mapUseCount = dbObject.GetInt("C");
										// Only the favorites list reads "F" into favoriteID; the
										// other lists keep the template's value.
										newMapFile.favoriteID = dbObject.GetLong("F");
										// "T" is optional; when it is missing, favoriteTotal keeps
										// whatever the template profile held.
										if (dbObject.Contains("T")) {
											newMapFile.favoriteTotal = dbObject.GetInt("T");
										}
										
										MapListObjects.instance.mapListObjectsByID[newMapFile.customMapID] = newMapFile;
										
										// The name is stored as both key and value; only the key
										// is ever checked.
										MapListObjects.instance.nameCache[newMapFile.mapName] = newMapFile.mapName;
										
										MapList.instance.AddButtonToList(newMapFile.customMapID);
										
										// The list is re-aligned after every added button, not
										// once after the loop.
										MapList.instance.ReAlignList();
										
									}
									
								}
							}
						}
					}
				}
			}
			
		}, delegate(PlayerIOError error) {
            // Errors are only logged. The list stays empty because it was cleared before the
            // request.
            Debug.Log("failed = " + error);
		});
	}
	
	/// <summary>
	/// Same clear, query and filter pipeline as the favorites list, ordered by the update index.
	/// </summary>
	public void UpdateCustomMapListUpdatedMaps() { //updated
	
		if (!updatedToggle.value) {
			updatedToggle.value = true;
		}
	
		IsMapBuilderCategoryCheck();
		MapList.instance.DestroyMapScreenshots();
		MapList.instance.ClearList();
		MapListObjects.instance.mapListObjectsByID.Clear();
		MapListObjects.instance.nameCache.Clear();
		currentCustomMapListType = CustomMapListType.UpdatedMaps;
		mapRangeSubMenuParent.SetActive(false);
		if (!isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
		// Reads up to 30 rows from "MapsCInfo" through "EIndex", using true as the fixed index
		// value.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsCInfo", "EIndex", new object[]{ true }, null,null,30, delegate(DatabaseObject[] resultArray) {
            
            // Drops the reply if the user left the updated category while the request was in
            // flight.
            if (resultArray != null && currentCustomMapListType == CustomMapListType.UpdatedMaps) {
				
				foreach (DatabaseObject dbObject in resultArray) {
					
					if (!MapListObjects.instance.mapListObjectsByID.ContainsKey(dbObject.GetLong("I"))) {
						
						if (dbObject.GetString("N") != "New Map") {
							
							if (!MapListObjects.instance.nameCache.ContainsKey(dbObject.GetString("N"))) {
								
								if (BuilderUtils.MeetsBuilderVersion(dbObject.GetInt("V"))) {
						
									if (dbObject.GetBool("P")) {
										//shortcut serverside database property letters to remove info that isn't needed upon query and save bandwidth
										MapProfile newMapFile = new MapProfile(MapManager.GetMapProfile(shellMapID.ToString(), isMapBuilderCategory)); //this is necessary in registering many values for our map profile
										newMapFile.customMapID = dbObject.GetLong("I");
										newMapFile.mapName = dbObject.GetString("N");
										newMapFile.mapCreator = dbObject.GetString("U");
										newMapFile.mapBuilderVer = dbObject.GetInt("V");
										newMapFile.gameMode = (GameManager.GameModeTypes)(dbObject.GetInt("M"));
										newMapFile.mapIsPublic = dbObject.GetBool("P");
										newMapFile.mapCreationDate = dbObject.GetDateTime("D");
										newMapFile.mapUpdateDate = dbObject.GetDateTime("E");
										newMapFile.mapUseCount = dbObject.GetInt("C");
										if (dbObject.Contains("T")) {
											newMapFile.favoriteTotal = dbObject.GetInt("T");
										}
										
										MapListObjects.instance.mapListObjectsByID[newMapFile.customMapID] = newMapFile;
										
										MapListObjects.instance.nameCache[newMapFile.mapName] = newMapFile.mapName;
										
										MapList.instance.AddButtonToList(newMapFile.customMapID);
										
										MapList.instance.ReAlignList();
										
									}
									
								}
							}
						}
					}
				}
			}
			
		}, delegate(PlayerIOError error) {
            Debug.Log("failed = " + error);
		});
	}
	
	/// <summary>
	/// Same pipeline as the updated list, ordered by the creation index.
	/// </summary>
	public void UpdateCustomMapListCreatedMaps() { //new
	
		if (!newToggle.value) {
			newToggle.value = true;
		}
	
		IsMapBuilderCategoryCheck();
		MapList.instance.DestroyMapScreenshots();
		MapList.instance.ClearList();
		MapListObjects.instance.mapListObjectsByID.Clear();
		MapListObjects.instance.nameCache.Clear();
		currentCustomMapListType = CustomMapListType.CreatedMaps;
		mapRangeSubMenuParent.SetActive(false);
		if (!isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
		// Reads up to 30 rows through "DIndex", using true as the fixed index value.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsCInfo", "DIndex", new object[]{ true }, null,null,30, delegate(DatabaseObject[] resultArray) {
            
            if (resultArray != null && currentCustomMapListType == CustomMapListType.CreatedMaps) {
				
				foreach (DatabaseObject dbObject in resultArray) {
					
					if (!MapListObjects.instance.mapListObjectsByID.ContainsKey(dbObject.GetLong("I"))) {
						
						if (dbObject.GetString("N") != "New Map") {
							
							if (!MapListObjects.instance.nameCache.ContainsKey(dbObject.GetString("N"))) {
								
								if (BuilderUtils.MeetsBuilderVersion(dbObject.GetInt("V"))) {
						
									if (dbObject.GetBool("P")) {
										//shortcut serverside database property letters to remove info that isn't needed upon query and save bandwidth
										MapProfile newMapFile = new MapProfile(MapManager.GetMapProfile(shellMapID.ToString(), isMapBuilderCategory)); //this is necessary in registering many values for our map profile
										newMapFile.customMapID = dbObject.GetLong("I");
										newMapFile.mapName = dbObject.GetString("N");
										newMapFile.mapCreator = dbObject.GetString("U");
										newMapFile.mapBuilderVer = dbObject.GetInt("V");
										newMapFile.gameMode = (GameManager.GameModeTypes)(dbObject.GetInt("M"));
										newMapFile.mapIsPublic = dbObject.GetBool("P");
										newMapFile.mapCreationDate = dbObject.GetDateTime("D");
										newMapFile.mapUpdateDate = dbObject.GetDateTime("E");
										newMapFile.mapUseCount = dbObject.GetInt("C");
										if (dbObject.Contains("T")) {
											newMapFile.favoriteTotal = dbObject.GetInt("T");
										}
										
										MapListObjects.instance.mapListObjectsByID[newMapFile.customMapID] = newMapFile;
										
										MapListObjects.instance.nameCache[newMapFile.mapName] = newMapFile.mapName;
										
										MapList.instance.AddButtonToList(newMapFile.customMapID);
										
										MapList.instance.ReAlignList();
										
									}
									
								}
							}
						}
					}
				}
			}
			
		}, delegate(PlayerIOError error) {
            Debug.Log("failed = " + error);
		});
	}
	
	/// <summary>
	/// Same pipeline again, ordered by the "CIndex" index with a smaller limit.
	/// </summary>
	public void UpdateCustomMapListTopMaps() { //top
	
		if (!topToggle.value) {
			topToggle.value = true;
		}
	
		IsMapBuilderCategoryCheck();
		MapList.instance.DestroyMapScreenshots();
		MapList.instance.ClearList();
		MapListObjects.instance.mapListObjectsByID.Clear();
		MapListObjects.instance.nameCache.Clear();
		currentCustomMapListType = CustomMapListType.TopMaps;
		mapRangeSubMenuParent.SetActive(false);
		if (!isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
		// Reads up to 20 rows.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsCInfo", "CIndex", new object[]{ true }, null,null,20, delegate(DatabaseObject[] resultArray) {
            
            if (resultArray != null && currentCustomMapListType == CustomMapListType.TopMaps) {
				
				foreach (DatabaseObject dbObject in resultArray) {
					
					if (!MapListObjects.instance.mapListObjectsByID.ContainsKey(dbObject.GetLong("I"))) {
						
						if (dbObject.GetString("N") != "New Map") {
							
							if (!MapListObjects.instance.nameCache.ContainsKey(dbObject.GetString("N"))) {
								
								if (BuilderUtils.MeetsBuilderVersion(dbObject.GetInt("V"))) {
						
									if (dbObject.GetBool("P")) {
										//shortcut serverside database property letters to remove info that isn't needed upon query and save bandwidth
										MapProfile newMapFile = new MapProfile(MapManager.GetMapProfile(shellMapID.ToString(), isMapBuilderCategory)); //this is necessary in registering many values for our map profile
										newMapFile.customMapID = dbObject.GetLong("I");
										newMapFile.mapName = dbObject.GetString("N");
										newMapFile.mapCreator = dbObject.GetString("U");
										newMapFile.mapBuilderVer = dbObject.GetInt("V");
										newMapFile.gameMode = (GameManager.GameModeTypes)(dbObject.GetInt("M"));
										newMapFile.mapIsPublic = dbObject.GetBool("P");
										newMapFile.mapCreationDate = dbObject.GetDateTime("D");
										newMapFile.mapUpdateDate = dbObject.GetDateTime("E");
										newMapFile.mapUseCount = dbObject.GetInt("C");
										if (dbObject.Contains("T")) {
											newMapFile.favoriteTotal = dbObject.GetInt("T");
										}
										
										MapListObjects.instance.mapListObjectsByID[newMapFile.customMapID] = newMapFile;
										
										MapListObjects.instance.nameCache[newMapFile.mapName] = newMapFile.mapName;
										
										MapList.instance.AddButtonToList(newMapFile.customMapID);
										
										MapList.instance.ReAlignList();
										
									}
									
								}
							}
						}
					}
				}
			}
			
		}, delegate(PlayerIOError error) {
            Debug.Log("failed = " + error);
		});
	}
	
	/// <summary>
	/// Unlike the other categories, this one does not set its toggle. It neither clears nor
	/// consults nameCache, and it skips the name, public and duplicate filters, so private maps and
	/// maps named "New Map" are listed too.
	/// </summary>
	public void UpdateCustomMapListMyMaps() { //owned by me, show all in order for return to access
		
		IsMapBuilderCategoryCheck();
		MapList.instance.DestroyMapScreenshots();
		MapList.instance.ClearList();
		MapListObjects.instance.mapListObjectsByID.Clear();
		currentCustomMapListType = CustomMapListType.MyMaps;
		mapRangeSubMenuParent.SetActive(false);
		if (!isMapBuilderCategory) {
			mapRangeOptionsParent.SetActive(true);
		}
		if (targetScrollView != null) {
			targetScrollView.ResetPosition();
		}
		
		// Guests get an empty list and no request is sent.
		if (!GameManager.isLoggedInAsGuest) {
			// Both start and stop are the player's ID, with no fixed index values, so only rows
			// indexed under that ID come back, up to 50.
			GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("MapsCInfo", "UIndex", null, GameManager.yourPlayerID, GameManager.yourPlayerID,50, delegate(DatabaseObject[] resultArray) {
				
				if (resultArray != null && currentCustomMapListType == CustomMapListType.MyMaps) {
					
					foreach (DatabaseObject dbObject in resultArray) {
						// The builder version is the only filter; a repeated ID overwrites the
						// earlier profile in the dictionary.
						if (BuilderUtils.MeetsBuilderVersion(dbObject.GetInt("V"))) {
							
							//shortcut serverside database property letters to remove info that isn't needed upon query and save bandwidth
							MapProfile newMapFile = new MapProfile(MapManager.GetMapProfile(shellMapID.ToString(), isMapBuilderCategory)); //this is necessary in registering many values for our map profile
							newMapFile.customMapID = dbObject.GetLong("I");
							newMapFile.mapName = dbObject.GetString("N");
							newMapFile.mapCreator = dbObject.GetString("U");
							newMapFile.mapBuilderVer = dbObject.GetInt("V");
							newMapFile.gameMode = (GameManager.GameModeTypes)(dbObject.GetInt("M"));
							newMapFile.mapIsPublic = dbObject.GetBool("P");
							newMapFile.mapCreationDate = dbObject.GetDateTime("D");
							newMapFile.mapUpdateDate = dbObject.GetDateTime("E");
							newMapFile.mapUseCount = dbObject.GetInt("C");
							if (dbObject.Contains("T")) {
								newMapFile.favoriteTotal = dbObject.GetInt("T");
							}
							
							MapListObjects.instance.mapListObjectsByID[newMapFile.customMapID] = newMapFile;
							
							MapList.instance.AddButtonToList(newMapFile.customMapID);
							
							MapList.instance.ReAlignList();
						
						}
						
					}
				}
				
			}, delegate(PlayerIOError error) {
				Debug.Log("failed = " + error);
			});
		}
	}
	
	/// <summary>
	/// Moves back one page and reloads the current category. Any lower bound on the multiplier
	/// comes from UIUtils.DecreaseAndUpdateOption.
	/// </summary>
	public void DecreaseMapList() {
		paginationDirection = -1;
		UIUtils.DecreaseAndUpdateOption(ref minMapRangeMultiplier);
		// For a multiplier of 3 and mapRangeAmount 10, this gives 30 and 40 and shows "30 - 40".
		mapRangeLabel.text = (mapRangeAmount * minMapRangeMultiplier).ToString()+" - "+((mapRangeAmount * minMapRangeMultiplier) + mapRangeAmount).ToString();
		UpdateCurrentCustomMapList();
	}
	
	/// <summary>
	/// Moves forward one page, relabels the range the same way, and reloads the current category.
	/// </summary>
	public void IncreaseMapList() {
		paginationDirection = 1;
		UIUtils.IncreaseAndUpdateOption(ref minMapRangeMultiplier);
		mapRangeLabel.text = (mapRangeAmount * minMapRangeMultiplier).ToString()+" - "+((mapRangeAmount * minMapRangeMultiplier) + mapRangeAmount).ToString();
		UpdateCurrentCustomMapList();
	}
	
}

/// <summary>
/// Start and end bounds stored per key in MapListManager.paginationIndex.
/// </summary>
public class MapListPaginationIndex {
	public long currentStart;
	public long currentEnd;
}

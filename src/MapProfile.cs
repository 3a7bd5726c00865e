/*
 * Plain data record for one map. It carries catalogue data such as scene, song and allowed player
 * counts, along with listing fields such as roomID, ping, currentPlayers and availability. It is
 * not a MonoBehaviour, so it is created with new and duplicated through the copy constructor.
 */
using UnityEngine;

public class MapProfile
{
	public int mapVersionNumber = 101;
	public string mapID = string.Empty;
    public long mapIDLong;
	public string mapName = "New Map";
	public string sceneName = string.Empty;
	public string mapSize = string.Empty;
	public string songName = string.Empty;
	public Texture2D mapSelectionIcon;
	/// <summary>
	/// Starts empty for each new profile. Creators append to it, and its order stays as added, not
	/// sorted.
	/// </summary>
	public System.Collections.Generic.List<int> availableMaxPlayersList = new System.Collections.Generic.List<int>();
	public string mapImageName;
	public long customMapID;
	public int mapUseCount;
	public GameManager.GameModeTypes gameMode = GameManager.GameModeTypes.TDM;
	public bool mapIsPublic = true;
	public int mapBuilderVer = 100;
	public string mapCreator = string.Empty;
    /// <summary>
    /// DateTime is a value type, so both dates are DateTime.MinValue until assigned.
    /// </summary>
    public System.DateTime mapCreationDate;
    public System.DateTime mapUpdateDate;
    public bool isCustomShell;
    public string roomID = string.Empty;
    public int maxPlayers = 40;
    public string ping = string.Empty;
    public ServerAvailability availability = ServerAvailability.Join;
    public string gameModeName = string.Empty;
    public long objectID;
    public bool isMapBuilder;
    public int currentPlayers;
    public bool isClanServer;
    public string serverName = string.Empty;
    public string serverCreator = string.Empty;
    public bool isHighlighted;
    public long favoriteID;
    public int favoriteTotal;
    public MapProfile() { }
    /// <summary>
    /// Copies every field one by one. Strings, numbers, dates and enums end up independent.
    /// availableMaxPlayersList and mapSelectionIcon are reference assignments, though, so the copy
    /// shares the same list and texture, and adding a player count to one profile changes the
    /// other.
    /// </summary>
    public MapProfile(MapProfile other) 
    {
        this.mapVersionNumber = other.mapVersionNumber;
        this.mapID = other.mapID;
        this.mapIDLong = other.mapIDLong;
        this.mapName = other.mapName;
        this.sceneName = other.sceneName;
        this.mapSize = other.mapSize;
        this.songName = other.songName;
        this.mapSelectionIcon = other.mapSelectionIcon;
        this.mapImageName = other.mapImageName;
        this.availableMaxPlayersList = other.availableMaxPlayersList;
        this.customMapID = other.customMapID;
        this.gameMode = other.gameMode;
        this.mapIsPublic = other.mapIsPublic;
        this.mapBuilderVer = other.mapBuilderVer;
        this.mapUseCount = other.mapUseCount;
        this.mapCreator = other.mapCreator;
        this.mapCreationDate = other.mapCreationDate;
        this.mapUpdateDate = other.mapUpdateDate;
        this.objectID = other.objectID;
        this.roomID = other.roomID;
        this.isMapBuilder = other.isMapBuilder;
        this.currentPlayers = other.currentPlayers;
        this.maxPlayers = other.maxPlayers;
        this.ping = other.ping;
        this.availability = other.availability;
        this.gameModeName = other.gameModeName;
        this.isClanServer = other.isClanServer;
        this.serverName = other.serverName;
        this.serverCreator = other.serverCreator;
        this.isHighlighted = other.isHighlighted;
        this.isCustomShell = other.isCustomShell;
        this.favoriteID = other.favoriteID;
        this.favoriteTotal = other.favoriteTotal;
    }
}

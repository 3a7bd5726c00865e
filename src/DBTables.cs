/// <summary>
/// Table names for the custom-map data: images, large images, maps, map info and favourites.
/// </summary>
public class DBTables
{
	public const string MapScreenShots = "MapsCImages";
	public const string MapScreenShotsLarge = "MapsCImagesLarge";
	public const string MapCustom = "MapsC";
	public const string MapInfo = "MapsCInfo";
	public const string MapFavorites = "MapsCFavs";	
}

/// <summary>
/// Six list kinds; Standard is zero and therefore the default value.
/// </summary>
public enum CustomMapListType
{
	Standard,
	TopMaps,
	MyMaps,
	CreatedMaps,
	UpdatedMaps,
	FavoriteMaps
}

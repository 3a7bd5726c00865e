/// <summary>
/// Five members, each sharing its name with one of the color enums.
/// </summary>
public enum ThemeTypes
{
	ThemeColorTypes,
	ThemeColorGenerics,
	HouseWallColorTypes,
	HouseRoofColorTypes,
	HouseCarpetColorTypes
}

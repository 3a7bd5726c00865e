/// <summary>
/// Eight wall colors; the names overlap ThemeColorGenerics but the numbers differ, for example
/// LightRed is 0 here and 1 there.
/// </summary>
public enum HouseWallColorTypes
{
	LightRed,
	LightGreen,
	LightBlue,
	LightTan,
	LightBrown,
	LightGray,
	SemiYellow,
	MediumBlue
}

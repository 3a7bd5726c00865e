/// <summary>
/// Nine roof color entries, with the same names and order as the carpet enum.
/// </summary>
public enum HouseRoofColorTypes
{
	GrayAqua,
	GrayPink,
	GrayGreen,
	GrayBlue,
	GrayTan,
	GrayBrown,
	GrayYellow,
	GrayRed,
	GrayDarkBlue
}

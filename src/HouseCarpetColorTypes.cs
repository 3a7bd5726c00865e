/// <summary>
/// Nine carpet color entries, numbered 0 through 8 in declared order.
/// </summary>
public enum HouseCarpetColorTypes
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

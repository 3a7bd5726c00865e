/// <summary>
/// Twelve generic colors; None is zero, which makes LightRed one and MediumBlue eleven.
/// </summary>
public enum ThemeColorGenerics
{
	None,
	LightRed,
	LightGreen,
	LightBlue,
	LightTan,
	LightBrown,
	LightGray,
	SemiYellow,
	BrickRed,
	BrickGreen,
	ShinyWhite,
	MediumBlue
}

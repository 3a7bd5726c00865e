/// <summary>
/// Four UI colors; None is zero and the light colors follow it.
/// </summary>
public enum UIColors
{
	None,
	LightRed,
	LightGreen,
	LightBlue
}

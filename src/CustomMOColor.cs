/// <summary>
/// Four values; None is zero and therefore the default.
/// </summary>
public enum CustomMOColor
{
	None,
	One,
	Two,
	Three
}

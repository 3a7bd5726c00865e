/// <summary>
/// Three sub-content states, backed by the ints 0 through 2.
/// </summary>
public enum BuilderMapWinSubContent
{
	Main,
	Load,
	SaveAs
}

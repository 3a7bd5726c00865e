/// <summary>
/// Five theme color types; None is zero and therefore the default value.
/// </summary>
public enum ThemeColorTypes
{
	None,
	Sidewalk,
	Concrete,
	Stairs,
	Windows
}

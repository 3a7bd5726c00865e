/// <summary>
/// Six builder modes; None is zero, so it is the default value.
/// </summary>
public enum BuilderModes
{
	None,
	Add,
	Edit,
	List,
	Map,
	Copy
}

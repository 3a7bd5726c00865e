/// <summary>
/// Six copy directions, with a plus and a minus for each of the X, Z and Y axes.
/// </summary>
public enum CopyDirections
{
	XPlus,
	XMinus,
	ZPlus,
	ZMinus,
	YPlus,
	YMinus
}

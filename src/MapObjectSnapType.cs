/*
 * Three snap options are declared below; None is zero and therefore the default.
 */
using System;

public enum MapObjectSnapType
{
	None,
	Integer,
	Half
}

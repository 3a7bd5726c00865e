using UnityEngine;
using System;

/// <summary>
/// Rounding and tolerance comparisons used by the map builder and vertex colouring.
/// </summary>
public class MathUtilsExtended
{
	public static bool FloatEqual(float a, float b, float tolerance)
	{
		return Math.Abs(a - b) <= tolerance;
	}

	// Each component must be within the tolerance
	public static bool V3Equal(Vector3 a, Vector3 b, float tolerance)
	{
		return FloatEqual(a.x, b.x, tolerance) && FloatEqual(a.y, b.y, tolerance) && FloatEqual(a.z, b.z, tolerance);
	}

	public static float FloatRound1Dec(float f)
	{
		return (float)Math.Round(f, 1, MidpointRounding.AwayFromZero);
	}

	/// <summary>
	/// None: unchanged; Integer: nearest whole; Half: nearest 0.5.
	/// </summary>
	public static float GetFloatBySnapType(float f, MapObjectSnapType s)
	{
		switch (s)
		{
		case MapObjectSnapType.Integer:
			return RoundToIncrement(f, 1f);
		case MapObjectSnapType.Half:
			return RoundToIncrement(f, 0.5f);
		default:
			return f;
		}
	}

	/// <summary>
	/// round(f / inc) * inc, e.g. 100 by 45 gives 90.
	/// </summary>
	public static float RoundToIncrement(float f, float inc)
	{
		return (float)(Math.Round((double)f / inc, MidpointRounding.AwayFromZero) * inc);
	}
}

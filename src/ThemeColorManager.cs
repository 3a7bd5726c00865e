using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Answers the colour of each theme colour name for VertexColoring. The table is keyed by member
/// name, so names shared between the enums (LightRed in ThemeColorGenerics and HouseWallColorTypes,
/// GrayAqua in the roof and carpet enums) give the same colour.
/// </summary>
public class ThemeColorManager : MonoBehaviour
{
	public static ThemeColorManager instance;

	static Dictionary<string, Color> colorsByName = new Dictionary<string, Color>()
	{
		// ThemeColorTypes
		{ "None", Color.white },
		{ "Sidewalk", new Color(0.76f, 0.75f, 0.72f, 1f) },
		{ "Concrete", new Color(0.6f, 0.6f, 0.58f, 1f) },
		{ "Stairs", new Color(0.5f, 0.48f, 0.45f, 1f) },
		{ "Windows", new Color(0.55f, 0.75f, 0.9f, 1f) },
		// ThemeColorGenerics and HouseWallColorTypes
		{ "LightRed", new Color(0.95f, 0.6f, 0.6f, 1f) },
		{ "LightGreen", new Color(0.6f, 0.9f, 0.6f, 1f) },
		{ "LightBlue", new Color(0.6f, 0.75f, 0.95f, 1f) },
		{ "LightTan", new Color(0.9f, 0.82f, 0.65f, 1f) },
		{ "LightBrown", new Color(0.7f, 0.55f, 0.4f, 1f) },
		{ "LightGray", new Color(0.8f, 0.8f, 0.8f, 1f) },
		{ "SemiYellow", new Color(0.95f, 0.88f, 0.45f, 1f) },
		{ "BrickRed", new Color(0.65f, 0.25f, 0.2f, 1f) },
		{ "BrickGreen", new Color(0.3f, 0.5f, 0.3f, 1f) },
		{ "ShinyWhite", new Color(1f, 1f, 1f, 1f) },
		{ "MediumBlue", new Color(0.25f, 0.4f, 0.75f, 1f) },
		// HouseRoofColorTypes and HouseCarpetColorTypes: gray mixed with a hue
		{ "GrayAqua", new Color(0.45f, 0.6f, 0.6f, 1f) },
		{ "GrayPink", new Color(0.65f, 0.5f, 0.55f, 1f) },
		{ "GrayGreen", new Color(0.45f, 0.58f, 0.45f, 1f) },
		{ "GrayBlue", new Color(0.45f, 0.5f, 0.65f, 1f) },
		{ "GrayTan", new Color(0.62f, 0.58f, 0.5f, 1f) },
		{ "GrayBrown", new Color(0.5f, 0.43f, 0.38f, 1f) },
		{ "GrayYellow", new Color(0.65f, 0.62f, 0.42f, 1f) },
		{ "GrayRed", new Color(0.62f, 0.42f, 0.42f, 1f) },
		{ "GrayDarkBlue", new Color(0.3f, 0.33f, 0.45f, 1f) }
	};

	void Awake()
	{
		instance = this;
	}

	public Color GetColorByType(ThemeColorTypes t)
	{
		return GetColorByName(t.ToString());
	}

	public Color GetColorByGenerics(ThemeColorGenerics g)
	{
		return GetColorByName(g.ToString());
	}

	/// <summary>
	/// A random member (None left out) of the enum the theme type names.
	/// </summary>
	public Color GetRandomColorByThemeType(ThemeTypes t)
	{
		Type enumType;
		switch (t)
		{
		case ThemeTypes.ThemeColorTypes: enumType = typeof(ThemeColorTypes); break;
		case ThemeTypes.ThemeColorGenerics: enumType = typeof(ThemeColorGenerics); break;
		case ThemeTypes.HouseWallColorTypes: enumType = typeof(HouseWallColorTypes); break;
		case ThemeTypes.HouseRoofColorTypes: enumType = typeof(HouseRoofColorTypes); break;
		default: enumType = typeof(HouseCarpetColorTypes); break;
		}

		List<string> names = new List<string>(Enum.GetNames(enumType));
		names.Remove("None");
		return GetColorByName(names[UnityEngine.Random.Range(0, names.Count)]);
	}

	Color GetColorByName(string colorName)
	{
		return colorsByName[colorName];
	}
}

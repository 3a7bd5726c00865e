using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Colour helpers: hex strings for colours sent to the server, the UI kit's colour markup
/// "[rrggbb]text[-]" for friend states and game modes, and display names without id prefixes.
/// </summary>
public class ColorUtils
{
	// Markup colours by friend status: G in game, Y online, N offline
	static Dictionary<string, string> friendStatusColors = new Dictionary<string, string>()
	{
		{ "G", "33cc33" },
		{ "Y", "ffcc00" },
		{ "N", "999999" }
	};

	/// <summary>
	/// "RRGGBB" from the rounded bytes of r, g and b; alpha is dropped.
	/// </summary>
	public static string ColorToHex(Color c)
	{
		return ToByte(c.r).ToString("X2") + ToByte(c.g).ToString("X2") + ToByte(c.b).ToString("X2");
	}

	/// <summary>
	/// Reads "RRGGBB" with alpha 1.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
	}

	/// <summary>
	/// Wraps the text in its status colour; an unknown status leaves the text plain.
	/// </summary>
	public static string GetColoredFriendText(string status, string text)
	{
		if (!friendStatusColors.ContainsKey(status))
			return text;
		return Markup(friendStatusColors[status], text);
	}

	public static string GetColoredGameModeText(string text, GameManager.GameModeTypes mode)
	{
		string hex;
		switch (mode)
		{
		case GameManager.GameModeTypes.TDM: hex = "ff4d4d"; break;
		case GameManager.GameModeTypes.CTP: hex = "4da6ff"; break;
		case GameManager.GameModeTypes.FFA: hex = "ff9933"; break;
		case GameManager.GameModeTypes.SurvivalMMO: hex = "66cc33"; break;
		case GameManager.GameModeTypes.COOPSurvivalMMO: hex = "33cccc"; break;
		default: return text;
		}
		return Markup(hex, text);
	}

	/// <summary>
	/// Drops the backend's user-id prefixes: "simple" (registered users), then "kong", as
	/// PlayerProfileManager.UpdateName strips them.
	/// </summary>
	public static string ReplaceSimpleName(string name)
	{
		if (name.StartsWith("simple", StringComparison.Ordinal))
			name = name.Substring(6);
		if (name.StartsWith("kong", StringComparison.Ordinal))
			name = name.Substring(4);
		return name;
	}

	static string Markup(string hex, string text)
	{
		return "[" + hex + "]" + text + "[-]";
	}

	static int ToByte(float f)
	{
		return (int)Math.Round(Math.Clamp(f, 0f, 1f) * 255f, MidpointRounding.AwayFromZero);
	}
}

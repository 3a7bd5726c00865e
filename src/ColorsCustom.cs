using UnityEngine;

/// <summary>
/// Bright colours for the name tags above players (ally, enemy, clan, group).
/// </summary>
public class ColorsCustom
{
	public static Color cyanBright = new Color(0f, 1f, 1f, 1f);
	public static Color greenBright = new Color(0.2f, 1f, 0.2f, 1f);
	public static Color orangeBright = new Color(1f, 0.6f, 0f, 1f);
	public static Color redBright = new Color(1f, 0.15f, 0.15f, 1f);
}

// Stand-in for the NGUI-style UI kit's Localization: a comma-separated table (TextAsset "Localization"), one column a language, the choice kept in PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> table;
	static List<string> languages;
	static string current;
	static int column;

	static void Load()
	{
		if (table != null) return;
		table = new Dictionary<string, string[]>();
		languages = new List<string>();
		// One row a key, one comma-separated column a language; the first row names the languages.
		foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
		{
			string[] cells = line.TrimEnd('\r').Split(',');
			if (languages.Count == 0) languages.AddRange(cells.Skip(1));
			else if (cells[0] != "") table[cells[0]] = cells.Skip(1).ToArray();
		}
		Engine.resetting -= Unload;
		Engine.resetting += Unload;
		Select(PlayerPrefs.GetString("Language", "English"));
	}

	static void Unload() { table = null; }

	// An unknown language reads from the first column.
	static void Select(string value)
	{
		current = value;
		column = System.Math.Max(0, languages.IndexOf(value));
	}

	public static string language
	{
		get { Load(); return current; }
		set
		{
			Load();
			Select(value);
			PlayerPrefs.SetString("Language", value);
		}
	}

	public static string Get(string key)
	{
		Load();
		return key != null && table.TryGetValue(key, out string[] values) && column < values.Length && values[column] != "" ? values[column] : key;
	}
}

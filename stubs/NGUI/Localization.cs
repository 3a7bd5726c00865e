// Stand-in for the NGUI-style UI kit's Localization: a CSV table (TextAsset "Localization"), one column a language, the choice kept in PlayerPrefs.
using System.Collections.Generic;
using System.Text;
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
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) Debug.LogWarning("Localization: no TextAsset \"Localization\" in Resources.");
		else
		{
			List<List<string>> rows = ParseCsv(asset.text);
			if (rows.Count > 0)
			{
				for (int i = 1; i < rows[0].Count; i++) languages.Add(rows[0][i].Trim());
				for (int r = 1; r < rows.Count; r++)
					if (rows[r].Count > 0 && rows[r][0] != "") table[rows[r][0]] = rows[r].GetRange(1, rows[r].Count - 1).ToArray();
			}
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

	// Fields split on commas; a field in double quotes may hold commas, line breaks and "" for a quote. "\n" in a value is a line break.
	static List<List<string>> ParseCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString().Replace("\\n", "\n")); field.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				row.Add(field.ToString().Replace("\\n", "\n"));
				field.Clear();
				if (row.Count > 1 || row[0] != "") rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		row.Add(field.ToString().Replace("\\n", "\n"));
		if (row.Count > 1 || row[0] != "") rows.Add(row);
		return rows;
	}
}

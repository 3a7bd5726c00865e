/*
 * Runs the game's scenes from a console. Main builds the starting scene, runs framesPerCommand
 * frames and prints Report, then reads lines until quit. Run splits each line with Split and
 * dispatches it: call and set use Find to pick a live component by type and hierarchy path, and
 * Convert turns words into arguments. After a command succeeds, Run advances framesPerCommand
 * frames and returns the report. Report prints and then clears the outbox of every open room, so
 * each sent message appears once. A failing command returns one error line and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for a player. It builds the first scene, runs its frames
/// and takes one command a line from standard input (see README).
/// </summary>
public static class Program
{
	/// <summary>
	/// Frames run after the first scene and after every successful command, so Update calls and
	/// coroutines the command started have taken effect before the report is written.
	/// </summary>
	const int framesPerCommand = 5;

	public static int Main(string[] args)
	{
		// Scenes.Start builds only Menu or Editor_TeamDeathmatch; any other name builds no scene.
		Scenes.Start(args.Length > 0 ? args[0] : Scenes.Menu);
		Engine.Frames(framesPerCommand);
		Console.Write(Report());
		string line;
		// The loop stops at the quit command, at the end of input, or once the engine has been
		// asked to quit.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.Write(Run(line));
		}
		return 0;
	}

	/// <summary>
	/// Runs one command, then a few frames, and gives what the player would see.
	/// </summary>
	public static string Run(string line)
	{
		List<string> words = Split(line);
		// A blank line runs no frames and prints nothing.
		if (words.Count == 0) return string.Empty;
		string extra = string.Empty;
		try
		{
			switch (words[0])
			{
				case "call": Call(words[1], words.Skip(2).ToList()); break;
				case "set": SetField(words[1], words[2]); break;
				// This moves only the current touch position; it presses nothing.
				case "touch": UICamera.currentTouch.pos = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				// The payload words stay strings in the message, whatever the receiver reads them
				// as.
				case "server": ServerConnection().Deliver(Message.Create(words[1], words.Skip(2).ToArray<object>())); break;
				// Seconds become whole frames by truncation: run 1 at a deltaTime of 0.02 gives 50
				// frames.
				case "run": Engine.Frames((int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime)); break;
				case "show": extra = Show(); break;
				default: return "unknown command: " + words[0] + "\n";
			}
		}
		catch (Exception e)
		{
			// Invoke wraps a thrown exception, so the inner message is the one shown. Missing
			// words fail here too, with an index error. No frames run after an error.
			return "error: " + (e.InnerException ?? e).Message + "\n";
		}
		Engine.Frames(framesPerCommand);
		return Report() + extra;
	}

	// The game room's connection while one is joined, else the info room's.
	static Connection ServerConnection()
	{
		NetRoom[] rooms = GameManager.instance.netRooms;
		// The lookup order is Game, then Info, then Voice.
		NetRoom room = rooms[NetRoomType.Game] ?? rooms[NetRoomType.Info] ?? rooms[NetRoomType.Voice];
		if (room == null) throw new InvalidOperationException("no room connection is open");
		return room.connection;
	}

	static string Report()
	{
		StringBuilder sb = new StringBuilder();
		if (GameManagerMenu.thisInstance != null)
		{
			sb.Append("screen: " + GameManagerMenu.thisInstance.displayScreenType + "\n");
		}
		if (MenuManager.instance != null && MenuManager.instance.popupIsOpen)
		{
			sb.Append("popup: " + MenuManager.instance.popUpDescription.text + "\n");
		}
		if (GameManager.instance != null)
		{
			foreach (NetRoom room in GameManager.instance.netRooms)
			{
				if (room == null) continue;
				foreach (Message m in room.connection.Outbox) sb.Append("sent: " + m + "\n");
				// Clearing after printing means the next report lists only newer messages.
				room.connection.Outbox.Clear();
			}
		}
		if (Engine.quitRequested) sb.Append("quit\n");
		return sb.ToString();
	}

	static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			if (!string.IsNullOrEmpty(label.text)) sb.Append(PathOf(label.transform) + " = " + label.text + "\n");
		}
		foreach (UIInput input in UnityEngine.Object.FindObjectsOfType<UIInput>())
		{
			if (!string.IsNullOrEmpty(input.value)) sb.Append(PathOf(input.transform) + " = " + input.value + "\n");
		}
		if (BuilderActions.instance != null)
		{
			foreach (MapObject mo in BuilderActions.instance.mapObjects.Values)
			{
				sb.Append("map object " + mo.objectID + " " + mo.objectName + " at " + mo.moTransform.position + " rotation " + mo.moTransform.eulerAngles + " floors " + mo.subMapObjects.Count + "\n");
			}
		}
		return sb.ToString();
	}

	static string PathOf(Transform t)
	{
		// The path goes from the scene root down, for example Menu/MenuManager.
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// "Type" is the first active component of that type, "Type#2" the second; "Type@name" takes
	// only those on an object of that name or under one ("Type@name#2" the second of those).
	static Component Find(string name)
	{
		string[] parts = name.Split('#');
		string[] typeAndObject = parts[0].Split('@');
		// The game's own assembly is searched first, then the assembly that holds the UI kit's
		// types.
		Type type = typeof(GameManager).Assembly.GetType(typeAndObject[0]) ?? typeof(UILabel).Assembly.GetType(typeAndObject[0]);
		if (type == null) throw new ArgumentException("no type " + typeAndObject[0]);
		Component[] found = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>()
			.Where(c => typeAndObject.Length == 1 || ("/" + PathOf(c.transform) + "/").Contains("/" + typeAndObject[1] + "/")).ToArray();
		// The number after # counts from 1, so "#2" gives index 1.
		int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		if (index >= found.Length) throw new ArgumentException("no active " + name);
		return found[index];
	}

	static void Call(string target, List<string> args)
	{
		// The method or field name is whatever follows the last dot; everything before it is
		// handed to Find.
		int dot = target.LastIndexOf('.');
		Component c = Find(target.Substring(0, dot));
		MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Count);
		object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		method.Invoke(c, values);
	}

	static void SetField(string target, string value)
	{
		int dot = target.LastIndexOf('.');
		Component c = Find(target.Substring(0, dot));
		FieldInfo f = c.GetType().GetField(target.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		object widget = f.GetValue(c);
		// The value is set on the widget as if the player had typed, ticked or picked it.
		if (widget is UIInput) ((UIInput)widget).value = value;
		else if (widget is UIToggle) ((UIToggle)widget).value = bool.Parse(value);
		else if (widget is UIPopupList) ((UIPopupList)widget).value = value;
		else throw new ArgumentException(target + " is not an input, toggle or popup list");
	}

	static object Convert(string s, Type t)
	{
		// Enums are parsed by member name; other types are converted with the invariant culture,
		// so "1.5" reads the same on any locale.
		if (t.IsEnum) return Enum.Parse(t, s);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	// Words split at spaces; a word in double quotes may hold spaces.
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char ch in line)
		{
			// A quote switches quoting and starts a word, so "" gives an empty word and a"b c"d
			// gives the single word ab cd.
			if (ch == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
			else if (char.IsWhiteSpace(ch) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
			else (word = word ?? new StringBuilder()).Append(ch);
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}
}

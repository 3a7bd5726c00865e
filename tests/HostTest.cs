using System;
using System.IO;
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: an empty backend, no saved settings, the menu scene.
/// </summary>
public abstract class HostTest
{
	static HostTest()
	{
		Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".txt"));
	}

	protected HostTest()
	{
		Backend.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Start(Scenes.Menu);
	}

	// Host commands, one a line; gives what the host printed.
	protected static string Run(params string[] lines)
	{
		return string.Concat(lines.Select(Program.Run));
	}

	protected static GameManagerMenu.DisplayScreenTypes Screen
	{
		get { return GameManagerMenu.thisInstance.displayScreenType; }
	}

	// A BigDB object of these field/value pairs, put in as the backend's API does.
	protected static void Put(string table, string key, params object[] fields)
	{
		DatabaseObject o = new DatabaseObject();
		for (int i = 0; i < fields.Length; i += 2)
		{
			o.Set((string)fields[i], (dynamic)fields[i + 1]);
		}
		new BigDB().CreateObject(table, key, o, null, null);
	}

	protected static string LoginAs(string name, string password)
	{
		Backend.AddUser(name, password, name + "@example.com");
		return Run("set LoginManager.usernameField " + name, "set LoginManager.passwordField " + password, "call LoginManager.Login");
	}
}

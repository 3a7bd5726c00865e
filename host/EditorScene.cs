using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The map builder's scene.
	/// </summary>
	public static void BuildEditor()
	{
	}
}

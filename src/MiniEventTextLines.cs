using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A few lines of event messages in one label, newest last; older lines drop off the top.
/// </summary>
public class MiniEventTextLines : MonoBehaviour
{
	public UILabel textLinesLabel;
	public int maxLines = 5;

	private List<string> lines = new List<string>();

	public void AddMessage(string message)
	{
		lines.Add(message);
		while (lines.Count > maxLines)
			lines.RemoveAt(0);

		textLinesLabel.text = string.Join("\n", lines);
	}
}

using UnityEngine;

/// <summary>
/// Colours the menus use for widgets, such as the overlay on a highlighted server.
/// </summary>
public class UIColorManager : MonoBehaviour
{
	public static UIColorManager instance;

	public Color highlightTeal = new Color(0f, 0.7f, 0.7f, 1f);

	void Awake()
	{
		instance = this;
	}
}

using UnityEngine;

/// <summary>
/// Shows or hides the in-game HUD, which lives under one parent object.
/// </summary>
public class HUDManager : MonoBehaviour
{
	public static HUDManager instance;

	public GameObject hudParent;

	void Awake()
	{
		instance = this;
	}

	public void ShowHUDParent(bool show)
	{
		hudParent.SetActive(show);
	}
}

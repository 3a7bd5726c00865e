using UnityEngine;

using System;

using PlayerIOClient;

/// <summary>
/// Static helpers shared by builder and menu scripts; every check here reads static state and needs
/// no instance.
/// </summary>
public class BuilderUtils : MonoBehaviour
{
	/// <summary>
	/// True only when a GameManager exists and the current server is an editor server.
	/// </summary>
	public static bool IsInBuilderModeOnline()
	{
		if (GameManager.instance != null && GameManager.isEditorServer) // GameManager.isEditorServer is only for online
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The shown check rests only on GameManager being absent, so any scene without a GameManager
	/// counts as offline editing.
	/// </summary>
	public static bool IsInEditorOffline()
	{
		// This will return true in the editor, not when playing. GameManager will not exist when the editor is closed/when playing.
		if (GameManager.instance == null) 
		{
			return true;
		}
		
		return false;
	}

	public static bool IsGuest() 
	{
		if (GameManager.instance != null && GameManager.isLoggedInAsGuest)
		{	
			return true;
		}

		return false;
	}

	/// <summary>
	/// Compares against the version of map profile "18"; true when that version is equal to or
	/// above the passed number.
	/// </summary>
	public static bool MeetsBuilderVersion(int passedVersionNumber) 
	{
		if (MapManager.GetMapProfileEdit("18").mapVersionNumber >= passedVersionNumber)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Always recurses through the whole hierarchy; setChildren is passed along but never read, so
	/// children change even when it is false.
	/// </summary>
	public static void SetLayer(GameObject passedGameObject, int passedLayerInt, bool setChildren = false)
	{
		passedGameObject.layer = passedLayerInt;

		if (passedGameObject.transform.childCount > 0)
		{
			for(int i = 0; i < passedGameObject.transform.childCount; i++)
			{
				SetLayer(passedGameObject.transform.GetChild(i).gameObject, passedLayerInt, setChildren);
			}
		}
	}
	
	
	/// <summary>
	/// Every descendant gets the same name, with the same recursion and unused setChildren as
	/// SetLayer.
	/// </summary>
	public static void SetName(GameObject passedGameObject, string passedName, bool setChildren = false)
	{
		passedGameObject.name = passedName;
		
		if (passedGameObject.transform.childCount > 0)
		{
			for(int i = 0; i < passedGameObject.transform.childCount; i++)
			{	
				SetName(passedGameObject.transform.GetChild(i).gameObject, passedName, setChildren);
			}
		}
	}

	/// <summary>
	/// Milliseconds from a fixed local-time epoch to now; the result goes negative if the clock is
	/// before that epoch.
	/// </summary>
	public static long GetTotalMillisecondsSinceEpoch()
	{		
		DateTime Now = DateTime.Now;
		DateTime Epoch = Convert.ToDateTime("9/28/2014 8:00:00 AM", System.Globalization.CultureInfo.InvariantCulture);
		double result = Now.Subtract(Epoch).TotalMilliseconds;

		return (long)result;
	}
}

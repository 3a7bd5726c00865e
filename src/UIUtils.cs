using System.Collections.Generic;

/// <summary>
/// Menu helpers: which UI (map builder or normal) is showing, and stepping option indexes and page
/// numbers from the arrow buttons.
/// </summary>
public class UIUtils
{
	/// <summary>
	/// True on the three Builder... server screens.
	/// </summary>
	public static bool IsMapBuilderUI()
	{
		switch (GameManagerMenu.thisInstance.displayScreenType)
		{
		case GameManagerMenu.DisplayScreenTypes.BuilderServerList:
		case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps:
		case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions:
			return true;
		default:
			return false;
		}
	}

	// Steps the index back through the list, wrapping to the last entry (as QualityManager's setters)
	public static void DecreaseAndUpdateOption(ref int id, ref List<int> list)
	{
		id--;
		if (id < 0)
			id = list.Count - 1;
	}

	// Steps the index on through the list, wrapping to the first entry
	public static void IncreaseAndUpdateOption(ref int id, ref List<int> list)
	{
		id++;
		if (id > list.Count - 1)
			id = 0;
	}

	// Page number: one back, never below 0
	public static void DecreaseAndUpdateOption(ref int value)
	{
		if (value > 0)
			value--;
	}

	public static void IncreaseAndUpdateOption(ref int value)
	{
		value++;
	}
}

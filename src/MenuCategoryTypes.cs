/// <summary>
/// Twelve menu categories; None is zero and therefore the default value.
/// </summary>
public enum MenuCategoryTypes
{
	None,
	Servers,
	BuildMap,
	Exit,
	SocialSubMenu,
	Customize,
	Play,
	Login,
	Settings,
	Inventory,
	Loading,
	PlayerProfile
}

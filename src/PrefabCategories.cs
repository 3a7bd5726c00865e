/// <summary>
/// Eight prefab categories; None is zero and Default is one.
/// </summary>
public enum PrefabCategories
{
	None,
	Default,
	Architecture,
	GameLogic,
	Storage,
	Terrains,
	Decorations,
	Blocks
}

/*
 * Checks fixed rule tables: how XP turns into a level and back, and how the map catalogue keeps
 * game maps apart from builder maps.
 */
using UnityEngine;
using Xunit;

public class RulesTests : HostTest
{
	[Fact]
	public void LevelComesFromXPAndBack()
	{
		NetDataManager data = Scenes.Get<NetDataManager>();
		Assert.Equal(1, data.ConvertXPToLevel(0));
		// 2499 and 2500 bracket the step from level 5 to 6, and converting level 6 back gives that
		// first XP value.
		Assert.Equal(5, data.ConvertXPToLevel(2499));
		Assert.Equal(6, data.ConvertXPToLevel(2500));
		Assert.Equal(2500, data.ConvertLevelToXP(6));
	}

	[Fact]
	public void MapCatalogueKeepsGameAndBuilderMapsApart()
	{
		Assert.Equal("17", MapManager.GetMapProfileByArrayID(0).mapID);
		Assert.Equal("Editor_TeamDeathmatch", MapManager.GetMapProfile("18", true).sceneName);
		Assert.Null(MapManager.GetMapProfile("18"));
		Assert.True(MapManager.GetMapProfile("19").isCustomShell);
		Assert.Equal(new[] { 40, 24, 32 }, MapManager.GetMapProfile("17").availableMaxPlayersList);
	}
}

/*
 * Tests the map builder online, after the constructor logs in as bob, creates a builder server on
 * the map whose button is tagged 18, and deploys into it. Local actions are checked through the
 * "sent:" lines that Run prints, and server messages are fed in with "server" commands. So each
 * side is seen on its own: a request goes out, and the scene changes only when the matching server
 * message arrives.
 */
using System.Globalization;
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The map builder online: a builder server created from the menu, the player deployed into the
/// builder.
/// </summary>
public class BuilderOnlineTests : HostTest
{
	public BuilderOnlineTests()
	{
		LoginAs("bob", "pw");
		// The run 5 between creating the server and DeployNow lets time pass before deploying.
		Run("call MenuTargets.BuilderServerCreatorMaps", "call ButtonMapSelect@18.OnClick", "call ServerCreatorManager.CreateServer", "run 5", "call PlayManager.DeployNow");
	}

	/// <summary>
	/// Feeds the server's add message for object 7, named Wall7, with the given floor count, turned
	/// 90 and colored FF0000 as the tests check, and returns the object the builder made from it.
	/// </summary>
	static MapObject Wall(string floors = "1")
	{
		Run("server " + NetKeys.AddMapObject + " 7 Wall7 1 false " + floors + " true 0 0 3 0 90 FF0000");
		return BuilderActions.instance.mapObjects[7];
	}

	[Fact]
	public void PlacingSendsTheSnappedRequestAndTheServersAnswerAddsIt()
	{
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.instance_BUILDER, Screen);
		Assert.True(GameManager.isEditorServer && GameManager.instance.isServerCreator);
		// Touching and clicking only sends the add request, with the snapped position and the
		// default color EDE0C6; nothing is added until the server answers.
		string printed = Run("touch 640 360", "call ColliderAddObject.OnClick");
		Assert.Matches("sent: g\\(1, \"Wall\", false, 1, true, 0, [^,]+, 3, 0, 0, \"EDE0C6\"\\)", printed);
		Assert.Empty(BuilderActions.instance.mapObjects);

		MapObject wall = Wall("2");
		Assert.Equal("Wall7", wall.objectName);
		Assert.Equal(2, wall.subMapObjects.Count);
		Assert.Equal(90f, wall.moTransform.eulerAngles.y, 3);
		Assert.Equal("FF0000", ColorUtils.ColorToHex(wall.objectColor1));
	}

	[Fact]
	public void TheServersChangesChangeTheScene()
	{
		MapObject wall = Wall();
		// Each two-letter key changes one thing on object 7: position, rotation, name, lock,
		// color, floors and roof access, in the order the asserts below check them.
		Run("server AX 7 5 0 6", "server AW 7 0 45 0", "server AY 7 Gate", "server AZ 7 true", "server FA 7 0000FF", "server BF 7 3", "server BG 7 false");
		Assert.Equal(new Vector3(5, 0, 6), wall.moTransform.position);
		Assert.Equal(45f, wall.moTransform.eulerAngles.y, 3);
		Assert.True(wall.objectName == "Gate" && wall.isLocked && !wall.hasRoofAccess);
		Assert.Equal("0000FF", ColorUtils.ColorToHex(wall.objectColor1));
		Assert.Equal(3, wall.subMapObjects.Count);

		// Removing object 7 empties the list and resets the count label to 0; later, BW followed
		// by BK false empties the map and leaves editor-server mode.
		Run("server BP 7");
		Assert.Empty(BuilderActions.instance.mapObjects);
		Assert.Equal("0", MapWin.instance.mapObjectCount.text);
		Wall();
		Run("server BW", "server BK false");
		Assert.Empty(BuilderActions.instance.mapObjects);
		Assert.False(GameManager.isEditorServer);
	}

	[Fact]
	public void EachEditIsSentOnce()
	{
		Wall();
		// Edits need edit mode and the object selected in the list. Each field edit sends one
		// message at once, and the run of 0.5 after it sends nothing, so no change goes out twice.
		Run("call BuilderManager.SetBuilderModeEdit", "call BuilderListWin.UpdateListButtons", "call ButtonListObject.OnClick");
		Assert.Contains("sent: 7(7, \"Gate\")", Run("set BuilderEditWin.objectName Gate", "call BuilderEditWin.EditObjectName"));
		Assert.Contains("sent: a(7, 4, 0, 3)", Run("set BuilderEditWin.objectXPos 4", "call BuilderEditWin.EditObjectPosX"));
		Assert.DoesNotContain("sent:", Run("run 0.5"));
		Assert.Contains("sent: e(7, 3)", Run("set BuilderEditWin.objectFloorLevels 3", "call BuilderEditWin.EditFloorLevels"));
		// Copying also sends a position update for object 7.
		Assert.Contains("sent: a(7, 5, 0, 3)", Run("call BuilderCopyManager.CopyXPlus"));
		Assert.Contains("sent: h(7)", Run("call BuilderManager.RequestDeleteSelectedNetMapObject"));
	}

	[Fact]
	public void MapsAreSavedLoadedAndDeletedButNotByGuests()
	{
		// Deleting the current map is a request with no arguments; saving a map that has never
		// been saved opens Save As instead of sending.
		Assert.Contains("sent: 13()", Run("call BuilderManager.RequestDeleteCurrentMap"));
		Run("call BuilderManager.SaveMap");
		Assert.Equal(BuilderMapWinSubContent.SaveAs, MapWin.instance.currentSubContent);

		Scenes.Start(Scenes.Menu);
		// As a guest on a fresh builder server, saving is refused with a popup.
		Run("call LoginManager.InitialPlayButton", "call MenuTargets.BuilderServerCreatorMaps", "call ButtonMapSelect@18.OnClick", "call ServerCreatorManager.CreateServer");
		Assert.Contains("popup: Guests Cannot Save", Run("call BuilderManager.SaveMap"));
	}

	[Fact]
	public void ASaveAfterALoadOrASaveAsNewGoesToThatMap()
	{
		// A profile added by hand for map 42 lets loading and saving name that map.
		CustomMapLoader.instance.customMapProfiles[42] = new CustomMapProfile { mapID = 42, mapName = "Fort" };
		MapWin.instance.selectedMapID = 42;
		Assert.Contains("sent: " + NetKeys.LoadMap + "(42)", Run("call CustomMapLoader.RequestBuilderLoadMap"));
		Assert.Contains("sent: " + NetKeys.SaveMap + "(42, \"Fort\"", Run("call BuilderManager.SaveMap"));
		// The new ID is the time, on a machine that writes the day first too.
		CultureInfo system = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("en-GB");
		try
		{
			Run("call CustomMapLoader.RequestSaveMapAsNew");
		}
		finally
		{
			CultureInfo.CurrentCulture = system;
		}
		// Save as new gives the current profile a new ID above 42, and the next save uses that ID
		// with the same name.
		long id = BuilderManager.instance.currentMapProfile.mapID;
		Assert.True(id > 42);
		Assert.Contains("sent: " + NetKeys.SaveMap + "(" + id + ", \"Fort\"", Run("call BuilderManager.SaveMap"));
	}

	[Fact]
	public void AScreenshotIsSentAsTwoJpegs()
	{
		// After the screenshot is taken and 1.5 has run, saving it for map 42 puts one message in
		// the game room's outbox. Its byte arrays at indexes 1 and 2 each start with the JPEG
		// start-of-image marker FF D8.
		Run("call ScreenshotController.TakeScreenShot", "run 1.5");
		Connection builderRoom = GameManager.instance.netRooms[NetRoomType.Game].connection;
		ScreenshotController.instance.SaveMapScreenShot(42);
		Message sent = builderRoom.Outbox.Last();
		Assert.StartsWith(NetKeys.SaveMapScreenShot + "(42, byte[", sent.ToString());
		foreach (uint i in new uint[] { 1, 2 })
		{
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, sent.GetByteArray(i).Take(2));
		}
		// The second image decodes to 512 by 256 pixels.
		Assert.Equal(512 * 256, ImageSize(sent.GetByteArray(2)));
	}

	/// <summary>
	/// LoadImage resizes the texture to the decoded image, so the 2 by 2 size is only a starting
	/// value and the product is the image's pixel count.
	/// </summary>
	static int ImageSize(byte[] jpeg)
	{
		Texture2D t = new Texture2D(2, 2, TextureFormat.RGB24, false);
		t.LoadImage(jpeg);
		return t.width * t.height;
	}
}

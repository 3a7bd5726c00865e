/*
 * Runs the builder in the editor scene started offline: placing objects by touching the screen,
 * picking prefabs, the list and edit windows, copying, deleting, floors, roofs, the camera and
 * clearing the map. Here placing and editing change the scene at once, with nothing sent to a
 * server. Helpers place objects at screen points and round positions to a tenth, so ray hits that
 * land near y 0 can be compared as text.
 */
using System.Linq;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The map builder in the editor scene started alone (offline), and the rules they rest on.
/// </summary>
public class BuilderTests : HostTest
{
	public BuilderTests()
	{
		// Each test starts in a freshly started editor scene.
		Scenes.Start(Scenes.Editor);
	}

	static BuilderActions Actions { get { return BuilderActions.instance; } }

	// Places the picked prefab where the ray from that screen point meets the ground.
	static MapObject Place(int x, int y)
	{
		Run("touch " + x + " " + y, "call ColliderAddObject.OnClick");
		return Actions.mapObjects.Values.Last();
	}

	// A wall placed at the middle of the screen, selected in the list window in Edit mode.
	static MapObject PlaceAndSelect()
	{
		MapObject wall = Place(640, 360);
		// Edit mode comes first, then the list is rebuilt so the wall's button exists before the
		// click selects it.
		Run("call BuilderManager.SetBuilderModeEdit", "call BuilderListWin.UpdateListButtons", "call ButtonListObject.OnClick");
		return wall;
	}

	// A position to one decimal (a ray's hit on the ground is at y 0 give or take a rounding error).
	static string At(Transform t)
	{
		Vector3 p = t.position;
		return new Vector3(Tenth(p.x), Tenth(p.y), Tenth(p.z)).ToString();
	}

	static float Tenth(float f)
	{
		// Adding 0f turns negative zero into positive zero: -0.04 rounds to -0, and -0 + 0 gives
		// +0, so the text reads 0.0 and not -0.0.
		return (float)System.Math.Round(f, 1) + 0f;
	}

	static bool Highlighted(int prefabTypeID)
	{
		// A prefab button counts as highlighted when the highlight on its ButtonProperties is
		// enabled.
		return BuilderAddWin.instance.addButtons[prefabTypeID].GetComponent<ButtonProperties>().highlight.enabled;
	}

	[Fact]
	public void PickingACategoryAndAPrefabArmsIt()
	{
		// The Storage category arms prefab type 4 at once; Architecture followed by button 2 arms
		// type 2 and moves the highlight off button 1.
		Run("set BuilderAddWin.categoryUIPopupList Storage", "call BuilderAddWin.SetSelectedCategory");
		Assert.Equal(4, BuilderManager.instance.selectedPrefabTypeIDToAdd);
		Run("set BuilderAddWin.categoryUIPopupList Architecture", "call BuilderAddWin.SetSelectedCategory", "call ButtonAddObject#2.OnClick");
		Assert.Equal(2, BuilderManager.instance.selectedPrefabTypeIDToAdd);
		Assert.True(Highlighted(2) && !Highlighted(1));
	}

	[Fact]
	public void PlacingAddsANamedObjectSnappedWhereTheTouchRayMeetsTheGround()
	{
		// The point 900,200 lies right of and above the screen's middle and meets the ground near
		// 17, -9. The first wall gets the name Wall1 and the count label reads 1.
		MapObject wall = Place(900, 200);
		Assert.Equal("Wall1", wall.objectName);
		Assert.Equal("(17.0, 0.0, -9.0)", At(wall.moTransform));
		Assert.Equal("1", MapWin.instance.mapObjectCount.text);
	}

	[Fact]
	public void SelectingInTheListFillsTheEditWindow()
	{
		PlaceAndSelect();
		BuilderEditWin edit = BuilderEditWin.instance;
		Assert.Equal("Wall1", BuilderListWin.instance.listButtons[1].GetComponent<ButtonProperties>().label.text);
		// The wall placed at the middle of the screen is at x 0, z 3, and its list key and shown
		// ID are both 1.
		Assert.Equal(new[] { "Wall1", "ID: 1", "0", "3" }, new[] { edit.objectName.value, edit.objectID.text, edit.objectXPos.value, edit.objectZPos.value });
	}

	[Fact]
	public void EditingRenamesMovesRotatesAndAddsFloors()
	{
		MapObject wall = PlaceAndSelect();
		Run("set BuilderEditWin.objectName Gate", "call BuilderEditWin.EditObjectName", "set BuilderEditWin.objectXPos 5.5", "call BuilderEditWin.EditObjectPosX",
			"set BuilderEditWin.objectYRot 90", "call BuilderEditWin.EditObjectRotY", "set BuilderEditWin.objectFloorLevels 3", "call BuilderEditWin.EditFloorLevels");
		Assert.Equal("Gate", wall.objectName);
		Assert.Equal("(5.5, 0.0, 3.0)", At(wall.moTransform));
		Assert.Equal(90f, Tenth(wall.moTransform.eulerAngles.y));
		// The name, position and rotation edits each set their own send flag.
		Assert.True(wall.sendUpdateName && wall.sendUpdatePosition && wall.sendUpdateRotation);
		// Two floors above, each a wall's height (3) over the one below.
		Assert.Equal(new[] { "(5.5, 3.0, 3.0)", "(5.5, 6.0, 3.0)" }, new[] { 1, 2 }.Select(l => At(wall.subMapObjects[l].subMapObject.transform)));
		Assert.Equal("3", BuilderEditWin.instance.objectFloorLevels.value);
	}

	[Fact]
	public void CopyPutsASecondObjectBesideTheFirstAndDeleteRemovesTheSelectedOne()
	{
		MapObject wall = PlaceAndSelect();
		// The copy, Wall2 with key 2, takes the original's place at x 0, and the original moves 4
		// along x, from (0, 0, 3) to (4, 0, 3).
		Run("call BuilderCopyManager.CopyXPlus");
		Assert.Equal("Wall2", Actions.mapObjects[2].objectName);
		Assert.Equal("(0.0, 0.0, 3.0)", At(Actions.mapObjects[2].moTransform));
		Assert.Equal("(4.0, 0.0, 3.0)", At(wall.moTransform));
		// Deleting the selected wall destroys its game object, resets the selection to 0 and
		// lowers the count to 1, leaving only key 2.
		Run("call BuilderManager.RequestDeleteSelectedNetMapObject");
		Assert.Equal(new long[] { 2 }, Actions.mapObjects.Keys);
		Assert.True(wall.moGameObject == null && BuilderManager.instance.selectedObjectID == 0);
		Assert.Equal("1", MapWin.instance.mapObjectCount.text);
	}

	[Fact]
	public void TheCameraZoomsAndTurnsAndPlacementFollowsIt()
	{
		// Two zoom-ins and one zoom-out leave the camera child at height 40; two right turns and
		// one left leave a heading of 45; two downward turns tilt the camera to 90, straight down.
		Run("call BuilderCameraActions.ZoomIn", "call BuilderCameraActions.ZoomIn", "call BuilderCameraActions.ZoomOut", "call BuilderCameraActions.RotateRight",
			"call BuilderCameraActions.RotateRight", "call BuilderCameraActions.RotateLeft", "call BuilderCameraActions.RotateDown", "call BuilderCameraActions.RotateDown");
		BuilderCameraActions camera = BuilderCameraActions.instance;
		Assert.Equal(40f, Tenth(camera.builderCameraChild.position.y));
		Assert.Equal(new[] { 90f, 45f }, new[] { camera.builderCamera.eulerAngles.x, camera.builderCamera.eulerAngles.y }.Select(Tenth));
		// Looking straight down from 20 back along the turned heading: the middle of the screen.
		Assert.Equal("(-14.0, 0.0, -14.0)", At(Place(640, 360).moTransform));
	}

	static bool[] Roofs(MapObject mo)
	{
		// Floor 0 is the object's own properties and higher floors come from subMapObjects;
		// returns, lowest floor first, whether each floor's first roof-only part is active.
		return mo.subMapObjects.Keys.OrderBy(l => l).Select(l => (l == 0 ? mo.mapObjectProperties : mo.subMapObjects[l].mapObjectProperties).roofOnly[0].activeSelf).ToArray();
	}

	[Fact]
	public void OnlyTheTopFloorCarriesTheRoof()
	{
		MapObject wall = PlaceAndSelect();
		// With three floors only the top one's roof part is on; going down to two moves it to
		// floor 1.
		Run("set BuilderEditWin.objectFloorLevels 3", "call BuilderEditWin.EditFloorLevels");
		Assert.Equal(new[] { false, false, true }, Roofs(wall));
		Run("set BuilderEditWin.objectFloorLevels 2", "call BuilderEditWin.EditFloorLevels");
		Assert.Equal(new[] { false, true }, Roofs(wall));
		// Turning roof access off for object 1 activates the top floor's roof blocker and leaves
		// floor 0's blocker off.
		Actions.SetHasRoofAccess(1, false);
		Assert.True(wall.subMapObjects[1].mapObjectProperties.roofBlockers[0].activeSelf && !wall.mapObjectProperties.roofBlockers[0].activeSelf);
	}

	[Fact]
	public void ClearingTheMapCountsAgainFromZero()
	{
		Place(640, 360);
		Place(900, 200);
		// Add mode is set again after clearing so the next touch places an object, and the count
		// starts over at 1.
		Run("call BuilderManager.ClearMap", "call BuilderManager.SetBuilderModeAdd");
		Assert.Empty(Actions.mapObjects);
		Assert.Equal("0", MapWin.instance.mapObjectCount.text);
		Place(640, 360);
		Assert.Equal("1", MapWin.instance.mapObjectCount.text);
	}
}

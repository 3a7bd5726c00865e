using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// The map builder's managers, in the order they wake.
	static readonly Type[] editorManagers = {
		typeof(BuilderSetIsBuilder), typeof(BuilderObjects), typeof(BuilderManager), typeof(BuilderActions), typeof(BuilderAddWin),
		typeof(BuilderEditWin), typeof(BuilderListWin), typeof(BuilderCameraActions), typeof(BuilderCopyManager), typeof(MapWin),
		typeof(CustomMapLoader), typeof(InGameMapWin), typeof(InGameCustomMapLoader), typeof(ScreenshotController), typeof(StaticBatcher),
	};

	// The layer of the ground, the only one the placement ray looks for.
	public const int GroundLayer = 8;

	/// <summary>
	/// The map builder's scene: its managers, the ground under the builder camera, the placeable
	/// map objects by category.
	/// </summary>
	public static void BuildEditor()
	{
		Build(Editor, editorManagers, EditorInspector);
		// The category popups start on their first item, and their onChange fills the windows.
		Get<BuilderAddWin>().SetSelectedCategory();
		Get<BuilderListWin>().SetSelectedCategory();
	}

	static void EditorInspector()
	{
		Transform root = Get<BuilderManager>().transform.parent;

		// The ground, its top at y 0, and over it the collider that takes the clicks in Add mode.
		GameObject ground = Child(root, "Ground");
		ground.tag = "Terrain";
		ground.layer = GroundLayer;
		Box(ground, new Vector3(200f, 1f, 200f), new Vector3(0f, -0.5f, 0f));
		GameObject add = Child(ground.transform, "AddCollider");
		add.layer = GroundLayer;
		Box(add, new Vector3(200f, 0.1f, 200f), new Vector3(0f, 0.05f, 0f));

		// The camera rig: the parent turns and pans, the child holds the height, the camera the
		// pitch; it stands 40 above the ground, 20 back, looking down at 60 degrees.
		Transform rig = Child(root, "BuilderCameraRoot").transform;
		Transform parent = Child(rig, "BuilderCameraParent").transform;
		Transform child = Child(parent, "BuilderCameraChild").transform;
		child.localPosition = new Vector3(0f, 40f, -20f);
		Camera camera = Child(child, "BuilderCamera", typeof(Camera)).GetComponent<Camera>();
		camera.transform.localRotation = Quaternion.Euler(60f, 0f, 0f);
		GameObject uiRoot = Child(root, "UI Root", typeof(UIRoot));
		Child(uiRoot.transform, "UICamera", typeof(Camera), typeof(UICamera));

		// Played in a game room, the custom map has the in-game map window, not the builder's.
		if (GameManager.instance != null && !GameManager.isEditorServer)
		{
			Get<MapWin>().gameObject.SetActive(false);
			Get<CustomMapLoader>().gameObject.SetActive(false);
		}

		ColliderAddObject adder = add.AddComponent<ColliderAddObject>();
		adder.rayCamera = camera;
		adder.rayLayerMask = 1 << GroundLayer;
		BuilderManager manager = Get<BuilderManager>();
		manager.builderCamera = camera;
		manager.addCollider = add;
		manager.uiRoot = uiRoot.GetComponent<UIRoot>();
		BuilderCameraActions cameraActions = Get<BuilderCameraActions>();
		cameraActions.builderCamera = camera.transform;
		cameraActions.builderCameraRoot = rig;
		cameraActions.builderCameraParent = parent;
		cameraActions.builderCameraChild = child;

		// The list rows: a label, and a highlight label switched on for the chosen row.
		GameObject row = Prefab("BuilderRow");
		ButtonProperties properties = row.AddComponent<ButtonProperties>();
		properties.label = Child(row.transform, "label", typeof(UILabel)).GetComponent<UILabel>();
		properties.highlight = Child(row.transform, "highlight", typeof(UILabel)).GetComponent<UILabel>();
		properties.highlight.enabled = false;
		Get<BuilderAddWin>().buttonPrefab = Get<BuilderListWin>().buttonPrefab = Get<MapWin>().buttonPrefab = Get<InGameMapWin>().buttonPrefab = row;
		Get<BuilderAddWin>().categoryUIPopupList = CategoryPopup(Get<BuilderAddWin>().transform);
		Get<BuilderListWin>().categoryUIPopupList = CategoryPopup(Get<BuilderListWin>().transform);

		// The placeable map objects, a category holder each.
		var table = new[] {
			new { id = 1, name = "Wall", category = PrefabCategories.Architecture, snap = MapObjectSnapType.Integer, size = new Vector3(4f, 3f, 1f) },
			new { id = 2, name = "House", category = PrefabCategories.Architecture, snap = MapObjectSnapType.Integer, size = new Vector3(6f, 3f, 6f) },
			new { id = 3, name = "Spawn", category = PrefabCategories.GameLogic, snap = MapObjectSnapType.Half, size = new Vector3(1f, 2f, 1f) },
			new { id = 4, name = "Crate", category = PrefabCategories.Storage, snap = MapObjectSnapType.Half, size = new Vector3(1f, 1f, 1f) },
			new { id = 5, name = "Hill", category = PrefabCategories.Terrains, snap = MapObjectSnapType.Integer, size = new Vector3(10f, 2f, 10f) },
			new { id = 6, name = "Tree", category = PrefabCategories.Decorations, snap = MapObjectSnapType.None, size = new Vector3(2f, 5f, 2f) },
			new { id = 7, name = "Block", category = PrefabCategories.Blocks, snap = MapObjectSnapType.Integer, size = new Vector3(2f, 2f, 2f) },
		};
		foreach (var category in table.GroupBy(e => e.category))
		{
			BuilderObjectsCategory holder = Child(Get<BuilderObjects>().transform, category.Key.ToString(), typeof(BuilderObjectsCategory)).GetComponent<BuilderObjectsCategory>();
			holder.mapObjectPrefabs = category.Select(e => new MapObjectPrefab { prefabTypeID = e.id, displayName = e.name, category = e.category, mapObjectSnapType = e.snap, prefabObject = MapObjectModel(e.name, e.snap, e.size) }).ToArray();
		}
	}

	/// <summary>
	/// A placeholder map object: its box collider, the boundary collider and cube of that size, the
	/// parts shown by floor, and a mesh whose grey vertices VertexColoring paints in colour 1.
	/// </summary>
	static GameObject MapObjectModel(string name, MapObjectSnapType snap, Vector3 size)
	{
		GameObject go = Prefab(name);
		go.tag = "Building";
		Vector3 center = new Vector3(0f, size.y * 0.5f, 0f);
		Box(go, size, center);
		MapObjectProperties properties = go.AddComponent<MapObjectProperties>();
		properties.mapObjectSnapType = snap;
		properties.enableColorPicker1 = true;
		properties.boundaryCollider = Box(Hidden(go.transform, "Boundary"), size, center);
		properties.boundaryCube = Box(Hidden(go.transform, "BoundaryCube"), size, center);
		properties.firstFloorOnly = new[] { Child(go.transform, "Door") };
		properties.firstFloorExcluded = new[] { Hidden(go.transform, "Stairs") };
		properties.roofOnly = new[] { Child(go.transform, "Roof") };
		properties.roofBlockers = new[] { Hidden(go.transform, "RoofBlocker") };

		Color32 grey = new Color32(128, 128, 128, 255);
		Mesh mesh = new Mesh();
		mesh.vertices = Enumerable.Range(0, 8).Select(i => Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1), (i >> 2 & 1) - 0.5f))).ToArray();
		mesh.colors32 = Enumerable.Repeat(grey, 8).ToArray();
		go.AddComponent<MeshFilter>().mesh = mesh;
		VertexColoring coloring = go.AddComponent<VertexColoring>();
		coloring.mapObjectProperties = properties;
		coloring.useReplaceableColors = true;
		coloring.replaceableColors = new[] { new ReplaceableColor { customMOColor = CustomMOColor.One, themeType = ThemeTypes.HouseWallColorTypes, colorToReplace = grey } };
		properties.vertexColoringArray = new[] { coloring };
		return go;
	}

	// The popup of the builder's categories, on its first item.
	static UIPopupList CategoryPopup(Transform window)
	{
		UIPopupList popup = Child(window, "categoryUIPopupList", typeof(UIPopupList)).GetComponent<UIPopupList>();
		popup.items.AddRange(new[] { "Architecture", "Game Logic", "Storage", "Terrain", "Decorations", "Blocks" });
		popup.value = popup.items[0];
		return popup;
	}

	// A child object, its components added once it is in place (so they wake with the scene).
	static GameObject Child(Transform parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static GameObject Hidden(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		go.SetActive(false);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		return box;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the objects of the game's scenes as the engine would load them from scene files: one
/// object a manager, every reference field that the scene leaves empty holding a blank object of
/// its type (or the scene's manager of that type), prefabs as blank placeholders.
/// </summary>
public static partial class Scenes
{
	public const string Menu = "Menu";
	public const string Editor = "Editor_TeamDeathmatch";

	// The managers the menus use, in the order they wake.
	static readonly Type[] menuManagers = {
		typeof(GameManager), typeof(GameManagerMenu), typeof(MenuManager), typeof(MenuTargets), typeof(HUDManager),
		typeof(AccountProcessingManager), typeof(LoginManager), typeof(RegisterManager), typeof(RecoverPasswordManager),
		typeof(LocalizationManager), typeof(QualityManager), typeof(VideoManager), typeof(ExitManager),
		typeof(NetDataManager), typeof(AssetBundleSceneLoader), typeof(LoadingManager), typeof(LoadingController),
		typeof(ServerManager), typeof(ServerCreatorManager), typeof(GameServerList), typeof(MapManager),
		typeof(MapListManager), typeof(MapListObjects), typeof(MapList), typeof(PlayManager), typeof(ScoreboardManager),
		typeof(ScoreboardProfiles), typeof(ScoreboardListAlly), typeof(ScoreboardListEnemy), typeof(FriendsManager),
		typeof(FriendsObjects), typeof(FriendsList), typeof(FriendsListShort), typeof(PlayerProfileManager),
		typeof(SocialManager), typeof(CustomizeManager), typeof(CharacterCustomizer), typeof(CharacterObjects),
		typeof(CharacterList), typeof(StoreManager), typeof(PremiumCurrencyObjects), typeof(PremiumCurrencyManager),
		typeof(PremiumCurrencyTopProfiles), typeof(PremiumCurrencyTopList), typeof(UnibillManager),
		typeof(ItemsOwnedList), typeof(ItemsContainerList), typeof(InventoryItemObjects), typeof(CustomTextureObjects),
		typeof(CustomTextureList), typeof(WeaponTextureController), typeof(GlobalUIManager), typeof(UIColorManager), typeof(ThemeColorManager), typeof(PeriodicAd), typeof(GlobalPlayerHealth), typeof(ScreenshotController),
	};

	static readonly Dictionary<Type, Component> managers = new Dictionary<Type, Component>();
	static GameObject prefabs;

	/// <summary>
	/// Starts afresh: the engine and its objects reset, the scenes registered, the first scene built.
	/// </summary>
	public static void Start(string sceneName)
	{
		ReloadStatics();
		Engine.Reset();
		managers.Clear();
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		SceneManager.Register(Menu, BuildMenu);
		SceneManager.Register(Editor, BuildEditor);
		if (sceneName == Menu) BuildMenu();
		if (sceneName == Editor) BuildEditor();
		Engine.Frame();
	}

	static Dictionary<FieldInfo, object> firstStatics;

	/// <summary>
	/// A new start of the program: the game's static fields go back to the values they had at the
	/// first start, collections as fresh copies.
	/// </summary>
	static void ReloadStatics()
	{
		if (firstStatics == null)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> entry in firstStatics)
		{
			object value = entry.Value;
			if (value is Array) value = ((Array)value).Clone();
			else if (value is ICollection) value = Activator.CreateInstance(value.GetType(), value);
			entry.Key.SetValue(null, value);
		}
	}

	public static T Get<T>() where T : Component
	{
		return (T)managers[typeof(T)];
	}

	public static void BuildMenu()
	{
		Build(Menu, menuManagers, MenuInspector);
	}

	/// <summary>
	/// What the menu scene's inspector holds: the list rows' prefabs and the catalogues.
	/// </summary>
	static void MenuInspector()
	{
		// The menu's category tabs are one toggle group.
		MenuManager menu = Get<MenuManager>();
		foreach (FieldInfo f in typeof(MenuManager).GetFields().Where(f => f.FieldType == typeof(UIToggle)))
		{
			GameObject tab = new GameObject(f.Name);
			tab.transform.SetParent(menu.transform, false);
			UIToggle toggle = tab.AddComponent<UIToggle>();
			toggle.group = 1;
			f.SetValue(menu, toggle);
		}

		Get<GameServerList>().buttonPrefab = Prefab("ServerRow", typeof(ButtonPropertiesServers));
		GameObject mapRow = Prefab("MapRow", typeof(ButtonPropertiesServers), typeof(ButtonMapSelect));
		ButtonPropertiesServers mapRowProperties = mapRow.GetComponent<ButtonPropertiesServers>();
		ButtonMapAddFavorite favorite = mapRowProperties.favoriteButton.AddComponent<ButtonMapAddFavorite>();
		favorite.favoriteTotalLabel = mapRowProperties.favoriteTotal;
		Fill(favorite, mapRow.transform, 1);
		Get<MapList>().buttonPrefab = mapRow;
		Get<FriendsList>().buttonPrefab = Prefab("FriendRow", typeof(ButtonPropertiesFriendsList));
		Get<FriendsListShort>().buttonPrefab = Prefab("FriendShortRow", typeof(ButtonProperties));
		Get<CharacterList>().buttonPrefab = Prefab("CharacterRow", typeof(ButtonPropertiesCharacter));
		Get<ScoreboardListAlly>().buttonPrefab = Get<ScoreboardListEnemy>().buttonPrefab = Prefab("ScoreboardRow", typeof(ButtonPropertiesScoreboard));
		Get<PremiumCurrencyTopList>().buttonPrefab = Prefab("TopCollectorRow", typeof(ButtonPropertiesPremiumTop));
		Get<ItemsOwnedList>().buttonPrefab = Get<ItemsContainerList>().buttonPrefab = Get<CustomTextureList>().buttonPrefab = Prefab("ItemRow", typeof(ButtonProperties));
		Resources.Register("VoiceChatPrefab", Prefab("VoiceChatPrefab"));

		// The profile's admin kick and ban buttons are children of its admin parent.
		PlayerProfileManager profile = Get<PlayerProfileManager>();
		profile.reportMenuAdminParent = new GameObject("reportMenuAdminParent");
		profile.reportMenuAdminParent.transform.SetParent(profile.transform, false);
		(profile.reportMenuAdminKick = new GameObject("reportMenuAdminKick")).transform.SetParent(profile.reportMenuAdminParent.transform, false);
		(profile.reportMenuAdminBan = new GameObject("reportMenuAdminBan")).transform.SetParent(profile.reportMenuAdminParent.transform, false);

		Get<CharacterObjects>().characterObjectPrefabs = new[] { 10, 11, 12 }.Select(id => Entry(new CharacterObjectPrefabProfile { _prefabTypeID = id, displayName = "Character " + id, allowColorChange = true })).ToArray();
		Get<CustomTextureObjects>().objectPrefabs = new[] { 10, 11, 12 }.Select(id => Entry(new CustomTextureObjectPrefabProfile { _prefabTypeID = id, displayName = "Skin " + id })).ToArray();
		Get<InventoryItemObjects>().inventoryItemPrefabs = new[] { 1, 2, 3 }.Select(id => Entry(new InventoryItemPrefabProfile { _prefabTypeID = id, displayName = "Item " + id })).ToArray();
		Get<PremiumCurrencyObjects>().premiumCurrencyObjectProfiles = new[] { 0, 1, 2, 3 }.Select(id => Entry(new PremiumCurrencyObjectProfile { _currencyTypeID = id }, Get<PremiumCurrencyObjects>().transform, "Pack " + id)).ToArray();
	}

	// A catalogue entry, its objects blank placeholders (under the scene's parent when the screen shows them).
	static T Entry<T>(T entry, Transform parent = null, string name = null)
	{
		GameObject holder = new GameObject(name ?? typeof(T).Name);
		holder.transform.SetParent(parent ?? prefabs.transform, false);
		Fill(entry, holder.transform, 1);
		return entry;
	}

	static void Build(string sceneName, Type[] types, Action inspector)
	{
		GameObject root = new GameObject(sceneName);
		root.SetActive(false);
		foreach (Type t in types)
		{
			GameObject go = new GameObject(t.Name);
			go.transform.SetParent(root.transform, false);
			managers[t] = go.AddComponent(t);
		}
		inspector();
		foreach (Type t in types)
		{
			Fill(managers[t], managers[t].transform, 0);
		}
		root.SetActive(true);
	}

	/// <summary>
	/// Gives each empty reference field what an inspector would hold: the scene's manager of that
	/// type, or a blank child object carrying a component of that type.
	/// </summary>
	static void Fill(object c, Transform owner, int depth)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				Type ft = f.FieldType;
				object value = f.GetValue(c);
				if (ft.IsArray && value == null)
				{
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				}
				if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || (value as UnityEngine.Object) != null) continue;
				Component manager;
				if (managers.TryGetValue(ft, out manager))
				{
					f.SetValue(c, manager);
				}
				else if (depth < 3 && (ft == typeof(GameObject) || ft == typeof(Transform) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !HasInstance(ft))))
				{
					GameObject blank = new GameObject(f.Name);
					blank.transform.SetParent(owner, false);
					if (ft == typeof(GameObject)) f.SetValue(c, blank);
					else if (ft == typeof(Transform)) f.SetValue(c, blank.transform);
					else
					{
						Component added = blank.AddComponent(ft);
						f.SetValue(c, added);
						Fill(added, blank.transform, depth + 1);
					}
				}
			}
		}
	}

	// A type with a static instance is a scene's manager: a blank one would take its place.
	static bool HasInstance(Type t)
	{
		return t.GetField("instance", BindingFlags.Static | BindingFlags.Public) != null || t.GetField("thisInstance", BindingFlags.Static | BindingFlags.Public) != null;
	}

	/// <summary>
	/// A blank prefab carrying the given components, each filled as the scene's are.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(prefabs.transform, false);
		foreach (Type t in types)
		{
			Fill(go.AddComponent(t), go.transform, 1);
		}
		return go;
	}
}

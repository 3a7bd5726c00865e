// Stand-in for the game engine's Object base: names, null-on-destroy, deferred Destroy and Instantiate (deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string _name = "";

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else _name = value ?? ""; }
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.dead; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Engine.destroyQueue.Add(obj);
		}
		// Objects on active GameObjects, in the order they were made.
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject g in Engine.objects)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.components) if (!c.dead && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return Clone(g);
			if (original is Component c) return Clone(c.gameObject).GetComponent(c.GetType());
			Object copy = (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(original), map, 0));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Copies a GameObject hierarchy: new objects and components, every field copied, references into the original re-pointed.
		static GameObject Clone(GameObject root)
		{
			var map = new Dictionary<Object, Object>();
			var gos = new List<GameObject>();
			Collect(root, gos);
			foreach (GameObject g in gos)
			{
				var copy = new GameObject(g.name, false) { tag = g.tag, layer = g.layer };
				copy.activeSelf = g.activeSelf;
				map[g] = copy;
				map[g.transform] = copy.transform;
				copy.transform.localPosition = g.transform.localPosition;
				copy.transform.localRotation = g.transform.localRotation;
				copy.transform.localScale = g.transform.localScale;
				if (g != root) ((Transform)map[g.transform.parent]).Attach(copy.transform);
				foreach (Component c in g.components)
				{
					if (c is Transform) continue;
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.gameObject = copy;
					if (c is Behaviour b) ((Behaviour)cc)._enabled = b._enabled;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Every field a component type declares below Behaviour and Component is copied,
				// private or public, marked SerializeField or not, unlike Unity's Instantiate,
				// which copies only serialized fields; here a plain private field keeps the
				// original's value rather than the new instance's initial one.
				for (Type t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (t != typeof(MonoBehaviour)) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
			}
			var result = (GameObject)map[root];
			result.name = root.name + "(Clone)";
			foreach (GameObject g in gos) Engine.Register((GameObject)map[g]);
			if (result.activeInHierarchy) result.Activate();
			return result;
		}

		static void Collect(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, list);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate) return null;
			Type t = v.GetType();
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (!t.IsGenericType) return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && depth < 7 ? CopyPlain(v, map, depth + 1) : v;
			Type def = t.GetGenericTypeDefinition();
			if (def == typeof(List<>))
			{
				var src = (IList)v;
				var nl = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object e in src) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (def == typeof(Dictionary<,>) || def == typeof(HashSet<>)) return Activator.CreateInstance(t, v);
			return v;
		}

		static object CopyPlain(object v, Dictionary<Object, Object> map, int depth)
		{
			object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
			for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, depth));
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

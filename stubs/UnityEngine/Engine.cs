// Stand-in for the game engine's player loop: the frame driver (Engine, stand-in only), coroutines, Time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int frame, steps;
		static bool inFrame, inEndOfFrame;
		public static bool quitRequested;
		internal static event Action resetting;

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		public static void Frame()
		{
			frame++;
			inFrame = true;
			try
			{
				SceneManager.Advance();
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.running && !b.started)
					{
						b.started = true;
						if (Call(b, "Start") is IEnumerator e && b.running) b.StartCoroutine(e);
					}
				// FixedUpdate runs exactly once per frame here, just before Update, whereas Unity
				// runs it zero or more times per frame, as many times as fixed steps fall due.
				Each("FixedUpdate");
				// No LateUpdate is ever sent, unlike Unity, which calls it after Update on every
				// frame.
				Each("Update");
				foreach (Coroutine co in coroutines.ToArray())
					if (Alive(co) && !(co.wait is WaitForEndOfFrame) && Ready(co)) Step(co);
				inEndOfFrame = true;
				foreach (Coroutine co in coroutines.ToArray())
					if (Alive(co) && co.wait is WaitForEndOfFrame && co.endFrame <= frame) Step(co);
				inEndOfFrame = false;
				coroutines.RemoveAll(c => c.done);
				Object[] due = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in due) DestroyNow(o);
				objects.RemoveAll(g => g.dead);
				behaviours.RemoveAll(b => b.dead);
			}
			finally { inFrame = inEndOfFrame = false; steps++; }
		}

		public static void Reset()
		{
			// The previous run ends as a quitting player's does: OnDisable and OnDestroy first.
			foreach (GameObject g in objects.ToArray()) if (!g.dead && g.transform.parent == null) Kill(g, g.activeInHierarchy);
			foreach (GameObject g in objects) { g.dead = true; foreach (Component c in g.components) c.dead = true; }
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			frame = steps = 0;
			Time.fixedDeltaTime = 0.02f;
			Screen.width = 1280;
			Screen.height = 720;
			quitRequested = false;
			SceneManager.Clear();
			PlayerPrefs.Load();
			if (resetting != null) resetting();
		}

		internal static void Register(GameObject g)
		{
			if (g.registered) return;
			g.registered = true;
			objects.Add(g);
			foreach (Component c in g.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && b.running) Call(b, method);
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
				m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
			return methods[key] = m;
		}

		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			return null;
		}

		internal static object Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			return m == null ? null : Call(c, m, null);
		}

		internal static object Call(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Console.Error.WriteLine("Exception in " + c.GetType().Name + "." + m.Name + ": " + e); return null; }
		}

		static bool Alive(Coroutine co)
		{
			if (!co.done && (co.owner.dead || !co.owner.gameObject.activeInHierarchy)) co.done = true;
			return !co.done;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.wait;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation op) return op.isDone;
			if (frame <= co.frame) return false;
			return !(w is WaitForSeconds) || Time.time + 1e-4f >= co.until;
		}

		// Runs a coroutine to its next yield; nested enumerators run inside it first.
		internal static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Console.Error.WriteLine("Exception in coroutine of " + co.owner.GetType().Name + ": " + ex); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object cur = e.Current;
				if (cur is IEnumerator sub) { co.stack.Push(sub); continue; }
				co.wait = cur;
				co.frame = frame;
				co.endFrame = inFrame && !inEndOfFrame ? frame : frame + 1;
				if (cur is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject g)
			{
				Kill(g, g.activeInHierarchy);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			else if (o is Transform) Debug.LogError("Destroying the Transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is Behaviour b) { if (c.gameObject.activeInHierarchy) b.Sleep(); if (b.awoken) Call(c, "OnDestroy"); }
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				c.dead = true;
				c.gameObject.components.Remove(c);
			}
			else o.dead = true;
		}

		static void Kill(GameObject g, bool active)
		{
			if (active) foreach (Component c in g.components.ToArray()) if (c is Behaviour b) b.Sleep();
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject, active && t.gameObject.activeSelf);
			foreach (Component c in g.components.ToArray())
			{
				if (c is Behaviour b && b.awoken) Call(c, "OnDestroy");
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				c.dead = true;
			}
			g.dead = true;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Here this waits like a plain yield null and resumes on the next frame after Update, whereas
	/// Unity resumes it right after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame, endFrame;
		internal float until;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Time
	{
		/// <summary>
		/// Time advances by a fixed 0.02 s per Frame call, whatever fixedDeltaTime holds, whereas
		/// Unity's time and deltaTime follow the real frame time.
		/// </summary>
		public static float time { get { return (float)(Engine.steps * 0.02); } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime = 0.02f;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();

		public static void Register(string sceneName, Action build)
		{
			scenes[sceneName] = build;
			if (!order.Contains(sceneName)) order.Add(sceneName);
		}

		/// <summary>
		/// Unlike Unity's default single-mode load, objects already in the scene are never
		/// destroyed when the load completes; the new scene's objects are built alongside them.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			loading.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		// Each frame a load gets nearer: 0.3, 0.6, 0.9, then the scene's objects are built and the load is done.
		internal static void Advance()
		{
			foreach (var p in loading.ToArray())
			{
				AsyncOperation op = p.Value;
				if (op.progress < 0.89f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				loading.Remove(p);
				if (scenes.TryGetValue(p.Key, out Action build)) build();
				op.progress = 1f;
				op.isDone = true;
				int index = order.IndexOf(p.Key);
				foreach (MonoBehaviour b in Engine.behaviours.ToArray())
					if (b.running) { MethodInfo m = Engine.FindMessage(b.GetType(), "OnLevelWasLoaded", index); if (m != null) Engine.Call(b, m, m.GetParameters().Length == 0 ? null : new object[] { index }); }
			}
		}

		internal static void Clear() { loading.Clear(); }
	}
}

// Stand-in for the game engine's Component, Behaviour and MonoBehaviour: life cycle state and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true, awoken, live, started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) { if (value) Wake(); else Sleep(); }
			}
		}
		internal bool running { get { return !dead && _enabled && gameObject.activeInHierarchy; } }

		// Awake once, then OnEnable if enabled; the object is active in hierarchy.
		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
				if (dead || !gameObject.activeInHierarchy) return;
			}
			if (_enabled && !live)
			{
				live = true;
				Engine.Call(this, "OnEnable");
			}
		}
		internal void Sleep()
		{
			if (!live) return;
			live = false;
			Engine.Call(this, "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			if (dead || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines) if (ReferenceEquals(co.owner, this)) co.done = true;
		}
	}
}

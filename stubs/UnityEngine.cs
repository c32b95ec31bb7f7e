// Stands in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and its player loop (Engine): plain C#, only what the game's scripts
// call, and what the host needs to build scenes and run frames. Messages go by method name, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool a_gone = a is null || a.destroyed, b_gone = b is null || b.destroyed;
			return a_gone || b_gone ? a_gone && b_gone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		// The host's prefabs are bare objects: a copy takes the name, tag and place.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o)
		{
			var root = o as GameObject ?? ((Component)o).gameObject;
			foreach (var g in Engine.objects.Where(g => g.transform.is_under(root.transform)).ToArray())
			{
				foreach (var c in g.components)
				{
					if (c.awake)
						Engine.call(c, "OnDestroy", null);
					c.destroyed = true;
				}
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
		}

		public static Object FindObjectOfType(Type type) =>
			Engine.live().FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.loading)
				Engine.enable(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				received |= Engine.call(c, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		internal bool is_under(Transform root)
		{
			for (var t = this; t is not null; t = t.parent)
				if (ReferenceEquals(t, root))
					return true;
			return false;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.start(this, routine);
		// Unity stops by name only what was started by name; these scripts start theirs from an
		// IEnumerator, so this stops nothing, and a destroyed object's coroutines end anyway.
		public void StopCoroutine(string methodName) { }
		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
		public void Invoke(string methodName, float time) => Engine.start(this, invoke(methodName, time));
		public static void print(object message) => Debug.Log(message);

		IEnumerator invoke(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.call(this, methodName, null);
		}
	}

	/// <summary>
	/// The player loop: each frame calls Start once, then Update, then resumes the coroutines whose
	/// wait is over, and moves a scene load on. The host calls frame().
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<routine> routines = new List<routine>();
		internal static bool loading;
		public static int frame_count;

		internal class routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Func<bool> ready;
		}

		public static void frame()
		{
			frame_count++;
			foreach (var c in live())
				if (!c.started)
				{
					c.started = true;
					call(c, "Start", null);
				}
			foreach (var c in live())
				call(c, "Update", null);
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.ready())
					step(r);
			SceneManagement.SceneManager.advance();
			Input.mouse_down = false;
		}

		// The components of the active objects, as they stand when each object is reached.
		internal static IEnumerable<Component> live() =>
			objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed);

		internal static void start(MonoBehaviour owner, IEnumerator body)
		{
			var r = new routine { owner = owner, body = body };
			routines.Add(r);
			step(r);
		}

		static void step(routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { log(e); }
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			int yielded = frame_count;
			float until = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			r.ready = r.body.Current switch
			{
				WWW www => () => www.isDone,
				AsyncOperation operation => () => operation.isDone,
				_ => () => frame_count > yielded && Time.time >= until,
			};
		}

		/// <summary>
		/// Calls a method by name, private ones too, with the value when it takes one; an exception is
		/// logged and play goes on, as in Unity. False when the component has no such method.
		/// </summary>
		public static bool call(Component c, string name, object value)
		{
			var method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			if (method == null)
				return false;
			try { method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { log(e.InnerException); }
			return true;
		}

		static void log(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);

		/// <summary>
		/// Awake (the first time) and OnEnable for what has just become active under root.
		/// </summary>
		internal static void enable(GameObject root)
		{
			foreach (var g in objects.ToArray())
				if (g.activeInHierarchy && g.transform.is_under(root.transform))
					foreach (var c in g.components.ToArray())
					{
						if (!c.awake)
						{
							c.awake = true;
							call(c, "Awake", null);
						}
						call(c, "OnEnable", null);
					}
		}
	}
}

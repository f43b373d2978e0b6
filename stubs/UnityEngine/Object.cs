// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Only what the game's scripts call; a destroyed object compares equal to null as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj) { Engine.QueueDestroy (obj); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone (original, position, rotation); }

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, null); }

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.Scene ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		[NonSerialized] internal bool keep, inScene, active = true;
		[NonSerialized] Transform t;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name, params Type[] types) : this (name, Array.IndexOf (types, typeof (RectTransform)) >= 0)
		{
			Engine.Register (this);
			foreach (Type type in types)
				if (!typeof (Transform).IsAssignableFrom (type)) AddComponent (type);
		}

		internal GameObject (string name, bool rect)
		{
			this.name = name;
			t = rect ? new RectTransform () : new Transform ();
			t.go = this;
			components.Add (t);
		}

		public Transform transform { get { return t; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				for (Transform p = t; p != null; p = p.parent)
					if (!p.gameObject.active) return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			active = value;
			// Activating only wakes scripts not yet awoken, and deactivating sends nothing:
			// OnEnable and OnDisable never reach a script here, and enabled is a plain field,
			// unlike Unity, which sends both messages on each change.
			if (value) Engine.AwakeTree (this);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			if (inScene && activeInHierarchy) Engine.Awake (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }

		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default (T);
			T found = GetComponent<T> ();
			if (found != null) return found;
			foreach (Transform child in t) {
				found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) return found;
			}
			return default (T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> list = new List<T> ();
			Collect (list);
			return list.ToArray ();
		}

		void Collect<T> (List<T> list)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T tc && !c.destroyed) list.Add (tc);
			foreach (Transform child in t) child.gameObject.Collect (list);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform p = t; p != null; p = p.parent) {
				T found = p.gameObject.GetComponent<T> ();
				if (found != null) return found;
			}
			return default (T);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			// A message that no script has is skipped in silence, unlike Unity, whose default
			// SendMessage logs an error when no receiver exists.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour) Engine.Invoke (c, methodName, value);
		}

		/// <summary>
		/// Only the object's own name is compared, unlike Unity, where a name holding '/' is
		/// followed as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.Scene ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in Engine.Scene ())
				if (go.tag == tag && go.activeInHierarchy) list.Add (go);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		public Coroutine StartCoroutine (string methodName, object value)
		{
			return StartCoroutine ((IEnumerator)Engine.Invoke (this, methodName, value));
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}

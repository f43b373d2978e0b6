// Stand-in for the Unity player loop: the scene's objects, Awake/Start, fixed steps with physics,
// Update, the Animators' clip events, coroutines, OnGUI and end-of-frame destruction, Instantiate's copy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Object> destroyQueue = new List<Object> ();
		static readonly List<Coroutine> routines = new List<Coroutine> ();
		// Scripts awoken and not started yet: Start waits until one is enabled on an active object.
		static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static int assetMode, frameCount;
		internal static bool inFixedStep;
		static float fixedTime;

		internal static GameObject[] Scene () { return objects.ToArray (); }

		internal static void Register (GameObject go)
		{
			if (assetMode > 0) return;
			go.inScene = true;
			objects.Add (go);
		}

		internal static void Awake (Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour m) {
				unstarted.Add (m);
				Invoke (m, "Awake", null);
			}
		}

		internal static void AwakeTree (GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray ()) Awake (c);
			foreach (Transform child in go.transform) AwakeTree (child.gameObject);
		}

		static MethodInfo Method (Type type, string name)
		{
			if (methods.TryGetValue ((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Has (Component c, string name) { return Method (c.GetType (), name) != null; }

		// Unity reaches a script's message methods, private ones too; an exception is logged and the frame goes on.
		internal static object Invoke (Component c, string name, object arg)
		{
			MethodInfo m = Method (c.GetType (), name);
			if (m == null) return null;
			try {
				return m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
				return null;
			}
		}

		internal static void QueueDestroy (Object obj)
		{
			if (!ReferenceEquals (obj, null) && !destroyQueue.Contains (obj)) destroyQueue.Add (obj);
		}

		/// <summary>
		/// Destroying here sends no OnDisable or OnDestroy to the scripts, unlike Unity, which
		/// calls OnDestroy on each script of a destroyed object and its children, also when a scene
		/// load removes them.
		/// </summary>
		internal static void DestroyNow (Object obj)
		{
			if (obj is Transform || obj.destroyed) return;
			if (obj is Component c) {
				c.destroyed = true;
				c.go.components.Remove (c);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform) DestroyNow (child.gameObject);
			go.destroyed = true;
			foreach (Component comp in go.components) comp.destroyed = true;
			Transform p = go.transform.parent;
			if (p != null) p.children.Remove (go.transform);
			objects.Remove (go);
		}

		// Instantiate: the whole hierarchy, each component's serialized fields (a script's public or
		// [SerializeField] fields, an engine component's state) copied, arrays and lists copied, and
		// references into the copied hierarchy pointed at the copies.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component> ();
			GameObject copy = CopyTree (src, null, map, made);
			copy.name = src.name + "(Clone)";
			foreach (Component c in made) CopyFields (c, (Component)map[c], map);
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			RegisterTree (copy);
			AwakeTree (copy);
			return map[original];
		}

		static void RegisterTree (GameObject go)
		{
			Register (go);
			foreach (Transform child in go.transform) RegisterTree (child.gameObject);
		}

		static GameObject CopyTree (GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject (src.name, src.transform is RectTransform);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			foreach (Component c in src.components) {
				Component d = c is Transform ? go.transform : (Component)Activator.CreateInstance (c.GetType (), true);
				if (!(c is Transform)) {
					d.go = go;
					go.components.Add (d);
				}
				map[c] = d;
				made.Add (c);
			}
			if (parent != null) {
				go.transform.parentTransform = parent;
				parent.children.Add (go.transform);
			}
			foreach (Transform child in src.transform) CopyTree (child.gameObject, go.transform, map, made);
			return go;
		}

		static void CopyFields (Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType ().Assembly == typeof (Engine).Assembly;
			for (Type t = src.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					f.SetValue (dst, Map (f.GetValue (src), map));
				}
		}

		static object Map (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue (o, out Object c) ? c : o;
			if (value is Array a) {
				Array copy = (Array)a.Clone ();
				for (int i = 0; i < a.Length; i++) copy.SetValue (Map (a.GetValue (i), map), i);
				return copy;
			}
			// A list or dictionary is copied element for element as it stands, so Object
			// references inside a list still point into the original hierarchy, unlike Unity,
			// which remaps serialized list entries to the copies.
			if (value is IList || value is IDictionary) return Activator.CreateInstance (value.GetType (), value);
			return value;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			if (routine == null) return co;
			Resume (co);
			if (!co.done) routines.Add (co);
			return co;
		}

		static void Resume (Coroutine co)
		{
			try {
				if (co.routine.MoveNext ()) {
					object w = co.routine.Current;
					co.wait = w is WaitForSeconds s ? (object)(Time.time + s.seconds) : w;
				} else {
					co.done = true;
				}
			} catch (Exception e) {
				Debug.LogException (e);
				co.done = true;
			}
		}

		static void StepCoroutines ()
		{
			foreach (Coroutine co in routines.ToArray ()) {
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					routines.Remove (co);
					continue;
				}
				if (co.wait is float until && Time.time < until - 1e-5f) continue;
				if (co.wait is WWW www && !www.isDone) continue;
				Resume (co);
				if (co.done) routines.Remove (co);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject go in Scene ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour m) yield return m;
		}

		static bool Live (MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static void RunStarts ()
		{
			foreach (MonoBehaviour m in unstarted.ToArray ())
				if (m.destroyed) {
					unstarted.Remove (m);
				} else if (Live (m)) {
					unstarted.Remove (m);
					m.started = true;
					Invoke (m, "Start", null);
				}
		}

		static void Call (string message)
		{
			foreach (MonoBehaviour m in Behaviours ())
				if (m.started && Live (m) && Has (m, message)) Invoke (m, message, null);
		}

		// One frame of Time.unscaledDeltaTime 0.02: fixed steps as Time.timeScale gives, then the rest of the loop.
		internal static void Frame ()
		{
			frameCount++;
			Input.BeginFrame ();
			RunStarts ();
			fixedTime += Time.frameDelta * Time.timeScale;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f) {
				fixedTime -= Time.fixedDeltaTime;
				inFixedStep = true;
				Call ("FixedUpdate");
				Physics2D.Step (Time.fixedDeltaTime);
				inFixedStep = false;
				RunStarts ();
			}
			Time.time += Time.frameDelta * Time.timeScale;
			RunStarts ();
			// No LateUpdate pass follows Update, unlike Unity, which calls LateUpdate each frame
			// after Update; OnGUI is also called once per frame here, where Unity calls it once
			// per GUI event, often several times a frame.
			Call ("Update");
			foreach (GameObject go in Scene ()) {
				Animator a = go.GetComponent<Animator> ();
				if (a != null && a.enabled && go.activeInHierarchy) a.Step (Time.deltaTime * a.speed);
			}
			StepCoroutines ();
			Call ("OnGUI");
			foreach (Object o in destroyQueue.ToArray ()) DestroyNow (o);
			destroyQueue.Clear ();
			Input.EndFrame ();
		}

		internal static void LoadScene (string name, Action build)
		{
			foreach (GameObject go in Scene ())
				if (!go.transform.root.gameObject.keep) DestroyNow (go);
			Application.loadedLevelName = name;
			Physics2D.Clear ();
			build ();
		}

		internal static void Clear ()
		{
			foreach (GameObject go in Scene ()) DestroyNow (go);
			routines.Clear ();
			unstarted.Clear ();
			destroyQueue.Clear ();
			Physics2D.Clear ();
			fixedTime = 0;
			frameCount = 0;
		}
	}
}

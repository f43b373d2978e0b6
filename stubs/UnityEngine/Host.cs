// The host's side of the engine stand-in, in place of the Unity editor and player: it registers scenes,
// Resources prefabs and the stage-bundle server's bundles, runs frames, sets the input and the screen,
// and clears the world and the prefs between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		// Unity finds a Resources path whatever its case. Prefabs and bundle assets are built when first loaded.
		internal static readonly Dictionary<string, Lazy<GameObject>> prefabs = new Dictionary<string, Lazy<GameObject>> (StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle> ();

		public static readonly List<string> Log = new List<string> ();
		public static bool Echo = true;

		public static void Scene (string name, Action build) { scenes[name] = build; }

		// Objects made by build stay outside the scene, as a prefab asset does.
		public static GameObject Asset (Func<GameObject> build)
		{
			Engine.assetMode++;
			try {
				return build ();
			} finally {
				Engine.assetMode--;
			}
		}

		public static void Prefab (string path, Func<GameObject> build) { prefabs[path] = new Lazy<GameObject> (() => Asset (build)); }

		public static void Serve (string url, params (string name, Func<GameObject> build)[] assets)
		{
			AssetBundle bundle = new AssetBundle { name = url };
			foreach ((string name, Func<GameObject> build) in assets) bundle.assets[name] = new Lazy<GameObject> (() => Asset (build));
			bundles[url] = bundle;
		}

		public static void Unserve (string url) { bundles.Remove (url); }

		public static void LoadLevel (string name) { Application.LoadLevel (name); }

		public static void Frame (int count = 1)
		{
			for (int i = 0; i < count; i++) {
				Engine.Frame ();
				// Prefs are saved after every frame here, whereas Unity writes them only on Save
				// or on quit.
				PlayerPrefs.Save ();
			}
		}

		// Runs frames until the condition holds, at most max; says whether it held.
		public static bool FrameUntil (Func<bool> condition, int max = 3000)
		{
			for (int i = 0; i < max; i++) {
				if (condition ()) return true;
				Frame ();
			}
			return condition ();
		}

		public static void Mouse (float x, float y, bool pressed)
		{
			Input.mouse = new Vector3 (x, y, 0);
			Input.pressed = pressed;
		}

		// Two or more touches at once (a pinch); null goes back to touches mirroring the mouse.
		public static void Touches (params Vector2[] touches) { Input.touches = touches; }

		public static void SetScreen (int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// The event a clip of this Animator sends: after seconds of the clip that starts when the bool named
		// when turns true, or of the default clip (when null), which loops while the Animator is enabled.
		public static void Clip (Animator animator, string when, float seconds, string message, object arg = null)
		{
			animator.AddEvent (when, seconds, message, arg);
		}

		public static IReadOnlyList<string> Played (AudioSource source) { return source.played; }

		public static void Clear ()
		{
			Engine.Clear ();
			scenes.Clear ();
			prefabs.Clear ();
			bundles.Clear ();
			Log.Clear ();
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = 0;
			Physics2D.gravity = new Vector2 (0, -9.81f);
			Input.mouse = Vector3.zero;
			Input.pressed = Input.wasPressed = false;
			Input.touches = null;
			SetScreen (360, 640);
			PlayerPrefs.Forget ();
			PlayerPrefs.DeleteAll ();
		}
	}
}

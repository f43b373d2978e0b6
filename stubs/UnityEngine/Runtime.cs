// Stand-in for Unity's runtime services the game's scripts call: Time, Application (scenes by host-registered
// builders), PlayerPrefs (a file under persistentDataPath), Resources, Input, Screen, Debug, Camera, Animator,
// AudioSource (silent), sprites and textures (blank), GUI (draws nothing), WWW, Caching and AssetBundle
// (no network: the host's bundle registry stands in for the stage-bundle server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frameDelta = 0.02f;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel (string name)
		{
			if (Host.scenes.TryGetValue (name, out Action build)) {
				Debug.Log ("LoadLevel: " + name);
				Engine.LoadScene (name, build);
			} else {
				Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
		}

		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable ("KUROMARU_DATA");
				if (string.IsNullOrEmpty (dir)) dir = Path.Combine (Path.GetTempPath (), "kuromaru");
				Directory.CreateDirectory (dir);
				return dir;
			}
		}

		public static string temporaryCachePath { get { return Directory.CreateDirectory (Path.Combine (persistentDataPath, "cache")).FullName; } }

		public static string streamingAssetsPath { get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }

		public static void CaptureScreenshot (string filename) { Debug.Log ("CaptureScreenshot: " + filename); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> data;
		internal static bool dirty;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Data {
			get {
				if (data == null)
					data = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>> (File.ReadAllText (FilePath)) : new Dictionary<string, string[]> ();
				return data;
			}
		}

		static string Get (string key, string type) { return Data.TryGetValue (key, out string[] v) && v[0] == type ? v[1] : null; }

		static void Set (string key, string type, string value) { Data[key] = new[] { type, value }; dirty = true; }

		public static int GetInt (string key) { string v = Get (key, "i"); return v == null ? 0 : int.Parse (v); }
		public static float GetFloat (string key) { string v = Get (key, "f"); return v == null ? 0 : float.Parse (v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString (string key) { return Get (key, "s") ?? ""; }
		public static void SetInt (string key, int value) { Set (key, "i", value.ToString ()); }
		public static void SetFloat (string key, float value) { Set (key, "f", value.ToString ("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, "s", value); }
		public static void DeleteAll () { Data.Clear (); dirty = true; Save (); }

		/// <summary>
		/// Nothing reaches the file until Save or DeleteAll runs, unlike Unity, which also writes
		/// the prefs when the application quits.
		/// </summary>
		public static void Save ()
		{
			if (!dirty) return;
			File.WriteAllText (FilePath, JsonSerializer.Serialize (Data));
			dirty = false;
		}

		internal static void Forget () { data = null; }
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object> ();

		// A prefab the host registered; anything else is missing art or sound: a blank of that name.
		// Loaded without a type, an unregistered name is taken as a sound, as the scripts load their SEs so.
		public static Object Load (string path)
		{
			return Host.prefabs.TryGetValue (path, out Lazy<GameObject> o) ? o.Value : Blank (path, typeof (AudioClip));
		}

		public static T Load<T> (string path) where T : Object
		{
			// A path with no registered prefab still yields a blank object, unlike Unity, whose
			// Resources.Load returns null for a path that holds no asset.
			return Host.prefabs.TryGetValue (path, out Lazy<GameObject> o) && o.Value is T t ? t : (T)Blank (path, typeof (T));
		}

		internal static Object Blank (string name, Type type)
		{
			if (!blanks.TryGetValue ((name, type), out Object o)) {
				o = type == typeof (GameObject) || type == typeof (Object) ? new GameObject (name, false) : (Object)Activator.CreateInstance (type, true);
				o.name = name;
				blanks[(name, type)] = o;
			}
			return o;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool pressed, wasPressed, down, up;
		internal static Vector3 mouse;
		internal static Vector2[] touches;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton (int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		/// <summary>
		/// A held mouse button counts as one touch at the mouse position, unlike Unity on a
		/// desktop, where touchCount stays 0 for mouse input.
		/// </summary>
		public static int touchCount { get { return touches != null ? touches.Length : pressed ? 1 : 0; } }
		public static Touch GetTouch (int index) { return new Touch { position = touches != null ? touches[index] : (Vector2)mouse }; }

		internal static void BeginFrame () { down = pressed && !wasPressed; up = !pressed && wasPressed; }
		internal static void EndFrame () { wasPressed = pressed; down = up = false; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 360;
		public static int height { get; internal set; } = 640;
	}

	public static class Debug
	{
		static void Write (string line)
		{
			Host.Log.Add (line);
			if (Host.Echo) Console.WriteLine (line);
		}

		public static void Log (object message) { Write (message?.ToString () ?? "Null"); }
		public static void LogError (object message) { Write ("Error: " + message); }
		public static void LogException (Exception exception) { Write ("Exception: " + exception.GetType ().Name + ": " + exception.Message); }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public Rect rect = new Rect (0, 0, 1, 1);
		public Color backgroundColor;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// Orthographic: the viewport rect maps to a view orthographicSize high on each side of the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float u = (p.x - Screen.width * rect.x) / w * 2 - 1, v = (p.y - Screen.height * rect.y) / h * 2 - 1;
			Vector3 c = transform.position;
			return new Vector3 (c.x + u * orthographicSize * w / h, c.y + v * orthographicSize, c.z + p.z);
		}
	}

	// Keeps its bools and plays no curves. A clip's event, as the host set it (Host.Clip), is sent to the
	// Animator's object once the clip has run its time, at the Animator's speed in scaled time: a clip that
	// starts when its bool turns true sends it once, the default clip (no bool) each time it loops.
	public sealed class Animator : Behaviour
	{
		public float speed = 1;
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		List<ClipEvent> events = new List<ClipEvent> ();

		internal struct ClipEvent
		{
			internal string when, message;
			internal object arg;
			internal float seconds, clock;
			internal bool was, playing;
		}

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }

		internal void AddEvent (string when, float seconds, string message, object arg)
		{
			events.Add (new ClipEvent { when = when, seconds = seconds, message = message, arg = arg });
		}

		internal void Step (float dt)
		{
			for (int i = 0; i < events.Count; i++) {
				ClipEvent e = events[i];
				bool on = e.when == null || GetBool (e.when);
				if (on && !e.was || e.when == null && !e.playing) {
					e.playing = true;
					e.clock = 0;
				}
				e.playing &= on;
				e.was = on;
				bool ends = e.playing && (e.clock += dt) >= e.seconds;
				e.playing &= !ends;
				events[i] = e;
				if (ends) gameObject.SendMessage (e.message, e.arg);
			}
		}
	}

	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		internal List<string> played = new List<string> ();

		public void Play () { played.Add (clip != null ? clip.name : "Null"); }
		public void PlayOneShot (AudioClip clip) { played.Add (clip != null ? clip.name : "Null"); }
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		static Texture2D white;
		public static Texture2D whiteTexture { get { return white ?? (white = new Texture2D { name = "white" }); } }
	}

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture (Rect position, Texture image) { }
		public static void Box (Rect position, string text) { }
		public static void Label (Rect position, string text) { }
		/// <summary>
		/// Never reports a click, so code behind a GUI button never runs here, unlike Unity, where
		/// a clicked button returns true.
		/// </summary>
		public static bool Button (Rect position, string text) { return false; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool CleanCache () { Debug.Log ("Caching: cache cleaned"); return true; }
	}

	// A download finishes on the frame after it starts. A URL the host serves answers with its bundle,
	// a local path with the file's bytes; anything else fails as an unreachable server would, and its
	// progress stays 0: nothing arrived.
	public sealed class WWW : IDisposable
	{
		readonly int frame = Engine.frameCount;
		readonly string err;
		readonly byte[] data;
		readonly AssetBundle bundleData;

		public WWW (string url)
		{
			string path = url.StartsWith ("file://") ? url.Substring (7) : url;
			if (Host.bundles.TryGetValue (url, out bundleData)) return;
			if (!url.Contains ("://") || url.StartsWith ("file://")) {
				if (File.Exists (path)) data = File.ReadAllBytes (path);
				else err = "Couldn't open file " + path;
			} else {
				err = "Cannot resolve destination host";
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached: each call fetches anew, unlike Unity,
		/// which reuses a cached bundle of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload (string url, int version) { return new WWW (url); }

		public bool isDone { get { return Engine.frameCount > frame; } }
		public float progress { get { return isDone && err == null ? 1 : 0; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public AssetBundle assetBundle { get { return bundleData; } }

		public void Dispose () { }

		public static string EscapeURL (string s, Encoding e) { return System.Web.HttpUtility.UrlEncode (s, e); }
	}

	public sealed class AssetBundle : Object
	{
		internal readonly Dictionary<string, Lazy<GameObject>> assets = new Dictionary<string, Lazy<GameObject>> ();

		public Object mainAsset { get { foreach (Lazy<GameObject> o in assets.Values) return o.Value; return null; } }

		public T LoadAsset<T> (string name) where T : Object
		{
			return assets.TryGetValue (name, out Lazy<GameObject> o) && o.Value is T t ? t : (T)Resources.Blank (name, typeof (T));
		}

		public AssetBundleRequest LoadAssetAsync<T> (string name) where T : Object { return new AssetBundleRequest { asset = LoadAsset<T> (name) }; }

		/// <summary>
		/// Does nothing, unlike Unity, which frees the bundle and, when asked with true, also
		/// destroys the objects loaded from it.
		/// </summary>
		public void Unload (bool unloadAllLoadedObjects) { }
	}

	public sealed class AssetBundleRequest
	{
		public Object asset;
	}
}

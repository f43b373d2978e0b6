// Test helpers: a fresh world with the example's scenes, and the host's steps the tests share.
using System;
using System.IO;
using KuromaruHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Host, PlayerPrefs and the scenes are shared statics, so tests run one at a time.
/// </summary>
public static class Game
{
	static Game ()
	{
		// Set before any test, so saved data goes to a temporary folder.
		Environment.SetEnvironmentVariable ("KUROMARU_DATA", Path.Combine (Path.GetTempPath (), "kuromaru-tests"));
		Host.Echo = false;
	}

	public static void Fresh ()
	{
		Host.Clear ();
		Scenes.Register ();
	}

	public static bool Run (Func<bool> condition, int max = 3000) { return Host.FrameUntil (condition, max); }

	public static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	public static GameMode Mode { get { return GameObject.FindWithTag ("Player").GetComponent<GameMode> (); } }

	// The Title with StartUp 1: the bundle downloads and the start button shows.
	public static void Downloaded ()
	{
		PlayerPrefs.SetInt ("StartUp", 1);
		Host.LoadLevel ("Title");
		Assert.True (Run (() => GameObject.Find ("DownloadBack") == null));
	}

	// The Map with stages up to the Stage pref shown, then stage n chosen and its level built.
	public static void Play (int stage)
	{
		Downloaded ();
		PlayerPrefs.SetInt ("SuddenLineNum", PlayerPrefs.GetInt ("Stage"));
		FadeManager.Instance.LoadLevel ("Map", 0.1f);
		Assert.True (Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
		Run (() => !Get<MapAnimation> ("MapManager").mapanimation);
		Get<PushStage> ("MapManager").GoStage (stage);
		Assert.True (Run (() => GameObject.Find (PlayerPrefs.GetString ("ChooseStageNumber") + "(Clone)") != null && !FadeManager.Instance.SceneChange));
		// Two more frames let the built stage finish its first updates.
		Host.Frame (2);
	}

	// Taps the stage's start button and waits for game mode.
	public static void Start ()
	{
		AroundEnd start = Get<AroundEnd> ("StartButton");
		// An enter followed by an exit counts as a tap.
		start.EnterStart ();
		start.ExitStart ();
		Assert.True (Run (() => Mode.gamemode == GameMode.Gamemode.game, 200));
	}

	public static Vector3 Screen (string camera, float x, float y) { return Scenes.ScreenPoint (Get<Camera> (camera), x, y); }

	// Presses over a world point as the camera shows it, takes a block from the stock there and releases it.
	public static void Drop (string camera, float x, float y)
	{
		Vector3 p = Screen (camera, x, y);
		Host.Mouse (p.x, p.y, true);
		// The block is taken while the press is held. The 60 frames after release let it settle.
		GameObject.FindWithTag ("Player").GetComponent<TapJudge> ().CreateBlock (0);
		Host.Frame (3);
		Host.Mouse (p.x, p.y, false);
		Host.Frame (60);
	}
}

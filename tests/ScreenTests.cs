/*
 * Checks sharing, sound, screen fitting and backgrounds by reading what Host records. A share made
 * during a stage captures a fresh screenshot and posts it with the stage in its text. A share made
 * from the map posts the prepared share_texture.png instead. Sound effects are checked before and
 * during a scene fade, and camera sizes, the tutorial camera's rectangle and the pause button
 * position for two screen shapes. The background and pause art must follow the current world.
 */
using System.IO;
using KuromaruHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests
{
	/// <summary>
	/// Posts are log lines starting with SocialConector; the newest one is taken.
	/// </summary>
	static string LastPost () { return Host.Log.FindLast (l => l.StartsWith ("SocialConector")); }

	[Fact]
	public void ASharePostsTheStageInPlayOrTheGameFromTheMap ()
	{
		Game.Fresh ();
		Game.Play (1);
		GameObject share = GameObject.Find ("ShareCanvas");
		string image = Path.Combine (Application.persistentDataPath, "share_texture.png");
		// The share image file already exists once a stage has loaded.
		Assert.True (File.Exists (image));
		share.GetComponent<Social> ().twitter ();
		// The canvas is disabled while the screenshot is captured, and the whole share object is
		// inactive once the post is made.
		Assert.False (share.GetComponent<Canvas> ().enabled);
		Assert.Contains ("CaptureScreenshot: image.png", Host.Log);
		Host.Frame (20);
		Assert.Contains ("Twitter post \"現在ステージ1-1をプレイ中！", LastPost ());
		Assert.EndsWith ("image \"" + Application.persistentDataPath + "/image.png\"", LastPost ());
		Assert.False (share.activeSelf);
		share.SetActive (true);
		share.GetComponent<Social> ().SendLineMessage ();
		// The message share ends the log with an OpenURL whose text is percent-encoded in the
		// path.
		Assert.StartsWith ("OpenURL: http://line.naver.jp/R/msg/text/?%e7%8f%be%e5%9c%a8%e3%82%b9%e3%83%86%e3%83%bc%e3%82%b81-1", Host.Log[Host.Log.Count - 1]);
		share.GetComponent<CanvasActive> ().Activechange ();
		Assert.False (share.activeSelf);

		// From the map, shares post the stored share_texture.png rather than a new screenshot.
		Game.Get<ScenetoMap> ("Player").GotoMap ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
		share = GameObject.Find ("ShareCanvas");
		share.GetComponent<Social> ().facebook ();
		Assert.Contains ("Facebook post \"ほのぼの！", LastPost ());
		Assert.EndsWith ("image \"" + image + "\"", LastPost ());
		share.GetComponent<Social> ().line ();
		Assert.StartsWith ("SocialConector: Line post \"ほのぼの！", LastPost ());
		Game.Get<Open_ReviewPage> ("ReviewButton").openreview ();
		Assert.Equal ("OpenURL: https://play.google.com/store/apps/details?id=com.example.puzzlegame", Host.Log[Host.Log.Count - 1]);
	}
}

public class SoundAndScreenTests
{
	[Fact]
	public void TheMusicStartsAndNoSoundEffectDuringASceneChange ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Title");
		Host.Frame (2);
		Assert.Equal (new[] { "bgm_title" }, Host.Played (Game.Get<AudioSource> ("BGM")));
		SEManager se = Game.Get<SEManager> ("StartButton");
		AudioSource source = Game.Get<AudioSource> ("StartButton");
		// The clip is assigned by hand so ClickSE has something to play.
		se.clickse = new AudioClip { name = "click" };
		se.ClickSE ();
		Assert.Single (Host.Played (source));
		// Once a fade is under way, neither ClickSE nor SEShot plays anything, so the count stays
		// at one.
		FadeManager.Instance.LoadLevel ("Map", 0.35f);
		se.ClickSE ();
		se.SEShot (new AudioClip { name = "other" });
		Assert.Single (Host.Played (source));
	}

	[Theory]
	[InlineData (360, 640, 3f, 4.7f, 284f)]
	[InlineData (1080, 2400, 3.7f, 5.9f, 355f)]
	public void TheCamerasAndTheUiFitTheScreensShape (int width, int height, float main, float around, float y)
	{
		Game.Fresh ();
		Host.SetScreen (width, height);
		Host.LoadLevel ("Tutorial");
		Host.Frame (2);
		Assert.Equal (main, Game.Get<Camera> ("MainCamera").orthographicSize, 3);
		Assert.Equal (around, Game.Get<Camera> ("AroundCamera").orthographicSize, 3);
		Rect pip = Game.Get<Camera> ("TutorialCamera").rect;
		// The tutorial camera's height varies inversely with AroundCamera's size; for 360x640 it
		// is 0.45 / 4.7 ≈ 0.0957, and the width is that times 640 / 360 divided by 0.5633803,
		// about 0.302.
		Assert.Equal (0.3f * 1.5f / around, pip.height, 3);
		Assert.Equal (0.3f * 1.5f / around * height / width / 0.5633803f, pip.width, 3);
		Game.Play (1);
		Assert.Equal (main, Game.Get<Camera> ("MoveCamera").orthographicSize, 3);
		// The pause button's local y is compared after rounding to whole units.
		Assert.Equal (y, GameObject.Find ("PauseButton").transform.localPosition.y, 0);
	}

	[Fact]
	public void TheBackgroundIsTheStagesWorld ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 10);
		PlayerPrefs.SetInt ("World", 2);
		Game.Play (10);
		GameObject bg = GameObject.Find ("BackGround");
		// World 2 selects bg_2 for the tiles and bg_over_2 for the overlay.
		Assert.Equal ("bg_2", GameObject.Find ("Tile1").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("bg_over_2", Game.Get<SpriteRenderer> ("BGOver").sprite.name);
		Game.Start ();
		float start = bg.transform.position.x;
		Host.Frame (50);
		// The background moves right as play runs but stays left of the main camera.
		Assert.True (bg.transform.position.x > start);
		Assert.True (bg.transform.position.x < GameObject.FindWithTag ("MainCamera").transform.position.x);
		GameObject.FindWithTag ("Player").GetComponent<Pause> ().MenuUIActive ();
		Host.Frame ();
		Transform back = GameObject.Find ("BackOfBack").transform;
		Assert.Equal ("pause_back2", back.GetComponentInChildren<SpriteRenderer> ().sprite.name);
		// The pause backdrop shows pause_back2 for world 2, with its x scale at 4.7 / 3.2.
		Assert.Equal (4.7f / 3.2f, back.localScale.x, 3);
	}
}

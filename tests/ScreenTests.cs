using System.IO;
using KuromaruHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests
{
	static string LastPost () { return Host.Log.FindLast (l => l.StartsWith ("SocialConector")); }

	[Fact]
	public void ASharePostsTheStageInPlayOrTheGameFromTheMap ()
	{
		Game.Fresh ();
		Game.Play (1);
		GameObject share = Scenes.Make ("ShareCanvas", null, typeof (Canvas), typeof (Social), typeof (Open_ReviewPage));
		Host.Frame (2);
		string image = Path.Combine (Application.persistentDataPath, "share_texture.png");
		Assert.True (File.Exists (image));
		share.GetComponent<Social> ().twitter ();
		Assert.False (share.GetComponent<Canvas> ().enabled);
		Assert.Contains ("CaptureScreenshot: image.png", Host.Log);
		Host.Frame (20);
		Assert.Contains ("Twitter post \"現在ステージ1-1をプレイ中！", LastPost ());
		Assert.EndsWith ("image \"" + Application.persistentDataPath + "/image.png\"", LastPost ());
		Assert.False (share.activeSelf);
		share.SetActive (true);
		share.GetComponent<Social> ().SendLineMessage ();
		Assert.StartsWith ("OpenURL: http://line.naver.jp/R/msg/text/?%e7%8f%be%e5%9c%a8%e3%82%b9%e3%83%86%e3%83%bc%e3%82%b81-1", Host.Log[Host.Log.Count - 1]);
		share.GetComponent<Open_ReviewPage> ().openreview ();
		Assert.Equal ("OpenURL: https://play.google.com/store/apps/details?id=com.example.puzzlegame", Host.Log[Host.Log.Count - 1]);

		Game.Get<ScenetoMap> ("Player").GotoMap ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
		share = Scenes.Make ("ShareCanvas", null, typeof (Canvas), typeof (Social));
		Host.Frame ();
		share.GetComponent<Social> ().facebook ();
		Assert.Contains ("Facebook post \"ほのぼの！", LastPost ());
		Assert.EndsWith ("image \"" + image + "\"", LastPost ());
		share.GetComponent<Social> ().line ();
		Assert.StartsWith ("SocialConector: Line post \"ほのぼの！", LastPost ());
	}
}

public class SoundAndScreenTests
{
	[Fact]
	public void NoSoundEffectDuringASceneChange ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Title");
		Host.Frame (2);
		SEManager se = Game.Get<SEManager> ("StartButton");
		AudioSource source = Game.Get<AudioSource> ("StartButton");
		se.clickse = new AudioClip { name = "click" };
		se.ClickSE ();
		Assert.Single (Host.Played (source));
		FadeManager.Instance.LoadLevel ("Map", 0.35f);
		se.ClickSE ();
		se.SEShot (new AudioClip { name = "other" });
		Assert.Single (Host.Played (source));
	}

	[Theory]
	[InlineData (360, 640, 15.8f)]
	[InlineData (1080, 2400, 19.7f)]
	public void TheCameraFitsTheScreensShape (int width, int height, float size)
	{
		Game.Fresh ();
		Host.SetScreen (width, height);
		Camera camera = Scenes.Make ("Camera", null, typeof (Camera)).GetComponent<Camera> ();
		camera.orthographicSize = 5;
		Resolution_CameraFix fix = camera.gameObject.AddComponent<Resolution_CameraFix> ();
		Image image = new GameObject ("UI", typeof (RectTransform), typeof (Image)).GetComponent<Image> ();
		image.transform.localPosition = new Vector3 (0, 100, 0);
		image.gameObject.AddComponent<Resolution_UIFix> ();
		Host.Frame ();
		Assert.True (fix.is_called);
		Assert.Equal (size, camera.orthographicSize, 3);
		Assert.Equal (100f * height / width / 0.5633803f, image.transform.localPosition.y, 2);
	}

	[Fact]
	public void TheBackgroundIsTheStagesWorld ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 10);
		PlayerPrefs.SetInt ("World", 2);
		Game.Play (10);
		GameObject bg = Scenes.Make ("BackGround", null, typeof (BackGroundSelect));
		Scenes.Make ("Tile", bg.transform, typeof (SpriteRenderer));
		GameObject over = Scenes.Make ("Over", null, typeof (SpriteRenderer), typeof (BGOverSelect));
		Host.Frame ();
		Assert.Equal ("bg_2", GameObject.Find ("Tile").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("bg_over_2", over.GetComponent<SpriteRenderer> ().sprite.name);
		bg.AddComponent<BackGroundMove> ();
		Game.Start ();
		float start = bg.transform.position.x;
		Host.Frame (50);
		Assert.True (bg.transform.position.x > start);
		Assert.True (bg.transform.position.x < GameObject.FindWithTag ("MainCamera").transform.position.x);
	}
}

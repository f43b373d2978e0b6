/*
 * Checks the title, download and banner flow. A fresh start seeds World and Stage to 1 and shows
 * StartTap. The StartUp pref decides whether Start goes to the Tutorial or straight to the Map.
 * DownloadTests load the title with StartUp set and follow the bundle download bar; they also make
 * the server unreachable to open the error popup, freeze time and retry on reload. BannerTests
 * follow the banner log through a fade to a stage and back to the map, with input disabled during
 * the fade.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartGoesToTheTutorialFirstThenToTheMap ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Title");
		Host.Frame (3);
		Assert.Equal (1, PlayerPrefs.GetInt ("World"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
		Assert.NotNull (GameObject.Find ("StartTap"));
		Game.Get<StartPush> ("StartButton").GoGame ();
		// Although Map is requested here too, with StartUp unset the fade ends in Tutorial.
		FadeManager.Instance.LoadLevel ("Map", 0.35f);
		Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange));
		Assert.Equal ("Tutorial", Application.loadedLevelName);

		Game.Fresh ();
		// With StartUp at 1, GoGame alone reaches Map.
		PlayerPrefs.SetInt ("StartUp", 1);
		Host.LoadLevel ("Title");
		Host.Frame (3);
		Game.Get<StartPush> ("StartButton").GoGame ();
		Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange));
		Assert.Equal ("Map", Application.loadedLevelName);
	}

	[Fact]
	public void StartTapVanishesOutsideTitleModeAndPrefResetKeepsDefaults ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Title");
		Host.Frame (3);
		Assert.Equal (GameMode.Gamemode.title, Game.Mode.gamemode);
		// Leaving title mode removes StartTap within two frames.
		Game.Mode.gamemode = GameMode.Gamemode.start;
		Host.Frame (2);
		Assert.Null (GameObject.Find ("StartTap"));
		PlayerPrefs.SetInt ("Stage", 9);
		// Prefreset returns Stage from 9 to 1 and leaves World at 1.
		Game.Get<PrefReset> ("ResetButton").Prefreset ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (1, PlayerPrefs.GetInt ("World"));
	}
}

public class DownloadTests
{
	[Fact]
	public void TheBarFillsAndTheStartButtonShows ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("StartUp", 1);
		Host.LoadLevel ("Title");
		Host.Frame ();
		Assert.NotNull (GameObject.Find ("DownloadBack"));
		// The download backdrop is gone within 10 frames; Firstload 1 and loadprogress 1 mark the
		// finished load.
		Assert.True (Game.Run (() => GameObject.Find ("DownloadBack") == null, 10));
		Assert.True (GameObject.Find ("StartButton").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Firstload"));
		Assert.Equal (1f, Game.Get<LoadBundle_Stage> ("BundleManager").loadprogress);
	}

	[Fact]
	public void AnUnreachableServerOpensTheErrorPopupAndReloadRetries ()
	{
		Game.Fresh ();
		// Unserve makes the bundle address fail, so the error popup opens under GameUI and the
		// failure is logged.
		Host.Unserve (KuromaruHost.Scenes.BundleUrl);
		PlayerPrefs.SetInt ("StartUp", 1);
		Host.LoadLevel ("Title");
		Assert.True (Game.Run (() => GameObject.Find ("Popup_error(Clone)") != null, 10));
		Assert.Same (GameObject.Find ("GameUI").transform, GameObject.Find ("Popup_error(Clone)").transform.parent);
		Assert.Contains (Host.Log, line => line.Contains ("WWWダウンロードにエラーがありました"));
		Host.Frame (12);
		// While the popup is open, time is frozen and the bar stays empty.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (0f, Game.Get<UnityEngine.UI.Image> ("LoadBar").fillAmount);
		Assert.NotNull (GameObject.Find ("DownloadBack"));
		// The bundle is served again before call_reload, which restores timeScale to 1 and retries
		// the download.
		KuromaruHost.Scenes.Register ();
		GameObject.Find ("Popup_error(Clone)").GetComponent<Call_Reload> ().call_reload ();
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Game.Run (() => PlayerPrefs.GetInt ("Firstload") == 1, 10));
		Assert.Null (GameObject.Find ("Popup_error(Clone)"));
		Assert.True (Game.Run (() => GameObject.Find ("DownloadBack") == null, 10));
		Assert.True (GameObject.Find ("StartButton").activeSelf);
	}
}

public class BannerTests
{
	[Fact]
	public void AFadeToAStageRemovesTheBannerAndBackToTheMapShowsIt ()
	{
		Game.Fresh ();
		Game.Play (1);
		Assert.False (FadeManager.Instance.SceneChange);
		// Loading a stage destroys the banner.
		Assert.EndsWith ("destroyed", Host.Log.FindLast (l => l.StartsWith ("BannerView")));
		Game.Get<ScenetoMap> ("Player").GotoMap ();
		// While fading to the map, changesceneend stays false, and after one frame the pause
		// button and the start trigger are disabled.
		Assert.False (GameObject.Find ("AdMobManager").GetComponent<AdMobManager> ().changesceneend);
		Host.Frame ();
		Assert.False (Game.Get<UnityEngine.UI.Button> ("PauseButton").interactable);
		Assert.False (Game.Get<UnityEngine.EventSystems.EventTrigger> ("StartButton").enabled);
		Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange));
		Assert.Equal ("Map", Application.loadedLevelName);
		// Once Map has loaded, the banner is shown at the bottom and changesceneend turns true.
		Assert.EndsWith ("shown at Bottom", Host.Log.FindLast (l => l.StartsWith ("BannerView")));
		Assert.True (GameObject.Find ("AdMobManager").GetComponent<AdMobManager> ().changesceneend);
	}
}

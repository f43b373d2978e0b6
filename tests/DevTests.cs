/*
 * Runs debug and developer scripts on bare objects from Scenes.Make: a stage picker that writes
 * the Stage and World prefs, bundle and stage builders that read ChooseStageNumber, a fade sample
 * and a caching loader.
 */
using KuromaruHost;
using UnityEngine;
using Xunit;

public class DevTests
{
	[Fact]
	public void DebugStageSelectSetsTheWorldOfTheStage ()
	{
		Game.Fresh ();
		Debug_StageSelect debug = Scenes.Make ("Debug", null, typeof (Debug_StageSelect)).GetComponent<Debug_StageSelect> ();
		PlayerPrefs.SetInt ("Stage", 8);
		// Stage 8 stepped up becomes 9 in World 2. At 64 a step up stays at 64.
		debug.StageSelect (true);
		Assert.Equal (9, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (2, PlayerPrefs.GetInt ("World"));
		debug.StageSelect (false);
		Assert.Equal (1, PlayerPrefs.GetInt ("World"));
		PlayerPrefs.SetInt ("Stage", 64);
		debug.StageSelect (true);
		Assert.Equal (64, PlayerPrefs.GetInt ("Stage"));
		debug.StageAp2 ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Item57"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Item63"));
	}

	[Fact]
	public void CreateBundleFileBuildsAndRebuildsTheChosenStage ()
	{
		Game.Fresh ();
		PlayerPrefs.SetString ("ChooseStageNumber", "1-1");
		GameObject go = Scenes.Make ("Loader", null);
		// The object is inactive while the component is added, so instance is already set when
		// SetActive(true) wakes the component.
		go.SetActive (false);
		go.AddComponent<CreateBundleFile> ().instance = true;
		go.SetActive (true);
		Assert.True (Game.Run (() => GameObject.Find ("1-1(Clone)") != null, 5));
		GameObject first = GameObject.Find ("1-1(Clone)");
		go.GetComponent<CreateBundleFile> ().DeleteAndCreateInstance ();
		Host.Frame ();
		Assert.True (first == null);
		// After DeleteAndCreateInstance the first clone is gone and exactly one Charactor-tagged
		// object is left.
		Assert.Single (GameObject.FindGameObjectsWithTag ("Charactor"));
	}

	[Fact]
	public void StageManagerBuildsTheChosenStagesPrefab ()
	{
		Game.Fresh ();
		PlayerPrefs.SetString ("ChooseStageNumber", "3-4");
		Scenes.Make ("StageManager", null, typeof (StageManager));
		Host.Frame ();
		Assert.NotNull (GameObject.Find ("3-4(Clone)"));
	}

	[Fact]
	public void FadeSampleAndTheCachingLoader ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Title");
		Host.Frame ();
		Scenes.Make ("Fade", null, typeof (FadeSample)).GetComponent<FadeSample> ().FadeScene ();
		Host.Frame (60);
		Assert.Equal ("Title", Application.loadedLevelName);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Scene1", 100));
		CachingLoadStage loader = Scenes.Make ("Caching", null, typeof (CachingLoadStage)).GetComponent<CachingLoadStage> ();
		Host.Frame ();
		// The loader logs its cache cleanup on its first frame; DlCache then builds stage 1-1
		// within 10 frames.
		Assert.Contains ("Caching: cache cleaned", Host.Log);
		loader.StartCoroutine (loader.DlCache ("1-1"));
		Assert.True (Game.Run (() => GameObject.Find ("1-1(Clone)") != null, 10));
	}
}

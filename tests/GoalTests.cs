/*
 * Clears stages from chosen progress prefs and follows where each goal leads: to a world's story
 * scene after its last stage, to the Map, or to the Complete scene after stage 64.
 */
using UnityEngine;
using Xunit;

public class GoalTests
{
	// Plays stage n to its goal and says where the game went.
	static string Clear (int stage)
	{
		Game.Play (stage);
		Game.Start ();
		// Waits up to 1000 frames for a scene other than Stage with no fade still running.
		Assert.True (Game.Run (() => Application.loadedLevelName != "Stage" && !FadeManager.Instance.SceneChange, 1000));
		return Application.loadedLevelName;
	}

	[Fact]
	public void AWorldsLastStageLeadsToItsStoryOnce ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 8);
		// Clearing stage 8 at Stage 8 moves progress to 9 in World 2 and plays Story1. Its pref is
		// then set, so a second clear of 8 goes straight to the Map.
		Assert.Equal ("Story1", Clear (8));
		Assert.Equal (9, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (2, PlayerPrefs.GetInt ("World"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Story1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Item8"));
		GameObject chara = GameObject.Find ("Charactor");
		// The story swaps props on the character, plays story_se, turns it to vec -1 and lowers
		// the BGM before fading to the Map.
		Assert.True (Game.Run (() => GameObject.Find ("story_onigiri") == null, 200));
		Assert.NotNull (chara.transform.FindChild ("story_hat(Clone)"));
		Assert.NotNull (chara.transform.FindChild ("story_flower(Clone)"));
		Assert.Contains ("story_se", Host.Played (chara.GetComponent<AudioSource> ()));
		Assert.True (Game.Run (() => chara.transform.FindChild ("story_flower(Clone)") == null, 400));
		Assert.Equal (-1, chara.GetComponent<Move> ().vec);
		Assert.True (GameObject.Find ("BGM").GetComponent<AudioSource> ().volume < 1);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange, 800));
		Assert.Equal ("Map", Clear (8));
		Assert.Equal (2, PlayerPrefs.GetInt ("World"));
	}

	static void LateGame (int stage)
	{
		Game.Fresh ();
		// Fakes a late save: every item from 1 to 63 at 2, Amount7 at 2 and World 7.
		PlayerPrefs.SetFloat ("Amount7", 2);
		for (int i = 1; i <= 63; i++) PlayerPrefs.SetInt ("Item" + i, 2);
		PlayerPrefs.SetInt ("Stage", stage);
		PlayerPrefs.SetInt ("World", 7);
	}

	[Fact]
	public void TheLastStagesOpenWorldEightAndTheComplete ()
	{
		LateGame (57);
		// At Stage 57 even a clear of stage 1 opens World 8. A clear of 64 with Item64 set goes to
		// Complete and leaves Stage at 64.
		Assert.Equal ("Map", Clear (1));
		Assert.Equal (8, PlayerPrefs.GetInt ("World"));
		LateGame (64);
		PlayerPrefs.SetInt ("Item64", 2);
		Assert.Equal ("Complete", Clear (64));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearAllStage"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ItemComplete"));
		Assert.Equal (64, PlayerPrefs.GetInt ("Stage"));
		Assert.True (Game.Run (() => GameObject.Find ("Complete(Clone)") != null, 10));
		Game.Get<Scenetoback> ("Complete(Clone)").Gotoback ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
	}
}

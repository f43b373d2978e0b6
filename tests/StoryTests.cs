/*
 * Plays story scenes and the story select through FadeManager scene changes. Story resets state,
 * marks downloads done, records Map as the last scene and fades to the story, then waits for its
 * character. StoryTests follow the ribbon in Story3 from the character to the bird, and check that
 * Story7 leads to the Credit scene only while WatchStory7 is 0. StorySelectTests check which story
 * buttons a world unlocks, the ways back from a story and from the select, and the Message scene's
 * popup and drifting backdrop. Wait needs both the scene name and an ended fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	static void Story (string story)
	{
		Game.Fresh ();
		Game.Downloaded ();
		// Lastscene is set to Map, where the second Story7 run ends.
		PlayerPrefs.SetString ("Lastscene", "Map");
		FadeManager.Instance.LoadLevel (story, 0.35f);
		Assert.True (Game.Run (() => GameObject.Find ("Charactor") != null, 100));
	}

	[Fact]
	public void TheWhirlwindBlowsStoryThreesRibbonToTheBird ()
	{
		Story ("Story3");
		Assert.True (Game.Run (() => GameObject.Find ("Story3_ribon(Clone)") != null, 100));
		Transform ribbon = GameObject.Find ("Story3_ribon(Clone)").transform;
		Assert.Equal ("Charactor", ribbon.parent.name);
		// The ribbon moves from the character to story_bird within 300 frames and ends above y 3.
		Assert.True (Game.Run (() => ribbon.parent.name == "story_bird", 300));
		Assert.True (ribbon.position.y > 3);
	}

	[Fact]
	public void StorySevenGoesToTheCreditOnlyTheFirstTime ()
	{
		Story ("Story7");
		Rigidbody2D shiroko = GameObject.Find ("shiroko").GetComponent<Rigidbody2D> ();
		Assert.True (Game.Run (() => shiroko.velocity.y > 3, 400));
		Assert.True (Game.Run (() => FadeManager.Instance.SceneChange, 600));
		// The fade toward Credit uses black.
		Assert.True (FadeManager.Instance.is_color_black);
		Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange, 600));
		Assert.Equal ("Credit", Application.loadedLevelName);
		// The first viewing sets WatchStory7 to 1, so the next run returns to Map instead.
		Assert.Equal (1, PlayerPrefs.GetInt ("WatchStory7"));
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange, 1000));

		FadeManager.Instance.LoadLevel ("Story7", 0.35f);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Story7" && !FadeManager.Instance.SceneChange, 100));
		Assert.True (Game.Run (() => Application.loadedLevelName != "Story7" && !FadeManager.Instance.SceneChange, 1000));
		Assert.Equal ("Map", Application.loadedLevelName);

		// With the flag cleared again, leaving Story7 early through Gotoback still leads to Credit
		// and sets the flag.
		PlayerPrefs.SetInt ("WatchStory7", 0);
		FadeManager.Instance.LoadLevel ("Story7", 0.35f);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Story7" && !FadeManager.Instance.SceneChange, 100));
		Game.Get<Scenetoback> ("Story7(Clone)").Gotoback ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "Credit", 400));
		Assert.Equal (1, PlayerPrefs.GetInt ("WatchStory7"));
	}
}

public class StorySelectTests
{
	static void Wait (string scene) { Assert.True (Game.Run (() => Application.loadedLevelName == scene && !FadeManager.Instance.SceneChange, 1000)); }

	[Fact]
	public void TheStorySelectShowsTheUnlockedStoriesAndGoesBack ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("World", 3);
		Game.Downloaded ();
		FadeManager.Instance.LoadLevel ("Map", 0.1f);
		Wait ("Map");
		Game.Get<ChangeScene> ("MapManager").Changescene ("StorySelect");
		Wait ("StorySelect");
		Host.Frame (2);
		// Back_StorySelect records Map as the target of Gotoback from the select.
		Assert.Equal ("Map", PlayerPrefs.GetString ("Back_StorySelect"));
		Assert.NotNull (GameObject.Find ("StoryButton2"));
		// World 3 unlocks StoryButton2 but not StoryButton3.
		Assert.Null (GameObject.Find ("StoryButton3"));
		Game.Get<ChangeScene> ("StorySelect(Clone)").Changescene ("Story2");
		// Watching Story2 to its end returns to StorySelect.
		Wait ("Story2");
		Wait ("StorySelect");
		Game.Get<ChangeScene> ("StorySelect(Clone)").Changescene ("Story2");
		Wait ("Story2");
		// Leaving early through Gotoback returns to StorySelect within 60 frames.
		Game.Get<Scenetoback> ("Story2(Clone)").Gotoback ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "StorySelect" && !FadeManager.Instance.SceneChange, 60));
		Host.Frame (2);
		Game.Get<Scenetoback> ("StorySelect(Clone)").Gotoback ();
		Wait ("Map");

		Game.Get<ChangeScene> ("MapManager").Changescene ("Message");
		Wait ("Message");
		Assert.Equal ("Map", PlayerPrefs.GetString ("Lastscene"));
		Assert.True (Game.Run (() => GameObject.Find ("popup_message(Clone)") != null, 10));
		Assert.Equal ("GameUI", GameObject.Find ("popup_message(Clone)").transform.parent.name);
		Transform back = GameObject.Find ("BackOfBack").transform;
		Vector3 before = back.position;
		Host.Frame (10);
		// Over 10 frames the backdrop drifts 0.01 left and 0.01 up.
		Assert.Equal (-0.01f, back.position.x - before.x, 3);
		Assert.Equal (0.01f, back.position.y - before.y, 3);
		Game.Get<Scenetoback> ("popup_message(Clone)").Gotoback ();
		Wait ("Map");
	}
}

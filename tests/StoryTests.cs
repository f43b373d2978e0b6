using System.Linq;
using KuromaruHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	static GameObject Trigger (Transform parent, string name, float x, float speed, int count, float next)
	{
		GameObject t = Scenes.At (Scenes.Box (Scenes.Make (name, parent), 1, 3, true), x, 1);
		CharactorSpeedManager csm = t.AddComponent<CharactorSpeedManager> ();
		csm.Chara = parent.FindChild ("Charactor").gameObject;
		csm.speed = speed;
		csm.count = count;
		csm.nextspeed = next;
		return t;
	}

	// A story played in auto mode: a trigger that dresses くろまる, animates it, plays an SE and removes the
	// rice ball, then one that ends the story (Story7: one with StoryEndManager).
	static GameObject Story (bool seven)
	{
		GameObject root = Scenes.Make ("Story", null);
		Scenes.Tagged (Scenes.Make ("Player", root.transform, typeof (GameMode), typeof (AudioSource), typeof (SEManager)), "Player").GetComponent<GameMode> ().gamemode = GameMode.Gamemode.auto;
		Scenes.Field (root.transform, -3, 20);
		Scenes.Charactor (root.transform, 0, 0.95f, 1).GetComponent<Move> ().AutoModespeed = 0.02f;
		Scenes.Make ("story_onigiri", root.transform);
		GameObject a = Trigger (root.transform, "Scene1", 2, 0.04f, 10, 0.02f);
		a.AddComponent<StoryManager> ().Chara = a.GetComponent<CharactorSpeedManager> ().Chara;
		a.GetComponent<StoryManager> ().TutorialObj_in = new[] { Host.Asset (() => Scenes.Tagged (Scenes.Make ("story_hat", null), "StoryObj")) };
		StoryAnimationManager anim = a.AddComponent<StoryAnimationManager> ();
		anim.Chara = a.GetComponent<CharactorSpeedManager> ().Chara;
		anim.onanimation = new[] { "happy" };
		anim.offanimation = new string[0];
		anim.animationspeed = 2;
		StorySeShot se = a.AddComponent<StorySeShot> ();
		se.se = new AudioClip { name = "story_se" };
		se.shotcount = 10;
		a.AddComponent<StoryDeleteObj> ().delcount = 10;
		a.GetComponent<StoryDeleteObj> ().delobj = root.transform.FindChild ("story_onigiri").gameObject;
		GameObject end = Trigger (root.transform, "End", 5, 0.02f, 5, 0);
		if (seven) end.AddComponent<StoryEndManager> ();
		return root;
	}

	static void Serve ()
	{
		Host.Serve (Scenes.BundleUrl, ("1-1", () => Scenes.Level (1)), ("Story1Bundle", () => Story (false)), ("Story7Bundle", () => Story (true)));
		foreach (string scene in new[] { "Story1", "Story7", "Credit" }) Host.Scene (scene, () => { });
	}

	[Fact]
	public void AStoryPlaysToItsEndAndBackToTheMap ()
	{
		Game.Fresh ();
		Serve ();
		Game.Downloaded ();
		PlayerPrefs.SetString ("Lastscene", "Map");
		FadeManager.Instance.LoadLevel ("Story1", 0.35f);
		Assert.True (Game.Run (() => GameObject.Find ("Charactor") != null, 100));
		GameObject chara = GameObject.Find ("Charactor");
		Assert.True (Game.Run (() => GameObject.Find ("Scene1") == null, 300));
		Assert.NotNull (chara.transform.FindChild ("story_hat(Clone)"));
		Assert.True (chara.GetComponent<Animator> ().GetBool ("happy"));
		Assert.Equal (2f, chara.GetComponent<Animator> ().speed);
		Assert.Contains ("story_se", Host.Played (chara.GetComponent<AudioSource> ()));
		Assert.Null (GameObject.Find ("story_onigiri"));
		Assert.Equal (0.02f, chara.GetComponent<Move> ().AutoModespeed);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange, 400));
	}

	[Fact]
	public void StorySevenGoesToTheCreditOnlyTheFirstTime ()
	{
		Game.Fresh ();
		Serve ();
		Game.Downloaded ();
		PlayerPrefs.SetString ("Lastscene", "Map");
		foreach (string expected in new[] { "Credit", "Map" }) {
			FadeManager.Instance.LoadLevel ("Story7", 0.35f);
			Assert.True (Game.Run (() => Application.loadedLevelName == "Story7" && !FadeManager.Instance.SceneChange, 100));
			Assert.True (Game.Run (() => FadeManager.Instance.SceneChange, 400));
			Assert.True (FadeManager.Instance.is_color_black);
			Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange, 600));
			Assert.Equal (expected, Application.loadedLevelName);
			Assert.Equal (1, PlayerPrefs.GetInt ("WatchStory7"));
		}
	}
}

public class StorySelectTests
{
	[Fact]
	public void TheStorySelectShowsTheUnlockedStoriesAndGoesBack ()
	{
		Game.Fresh ();
		Host.Serve (Scenes.BundleUrl, ("1-1", () => Scenes.Level (1)), ("StorySelectBundle", () => {
			GameObject root = Scenes.Make ("StorySelect", null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback));
			for (int i = 1; i <= 8; i++) Scenes.Make ("StoryButton" + i, root.transform, typeof (Image), typeof (StoryActive)).GetComponent<StoryActive> ().storynum = i;
			return root;
		}), ("MessageBundle", () => {
			GameObject root = Scenes.Make ("Message", null, typeof (MessageManager));
			Scenes.Make ("GameUI", root.transform);
			Scenes.Make ("Back", root.transform, typeof (BackOfBackMove));
			return root;
		}));
		foreach (string scene in new[] { "StorySelect", "Message" }) Host.Scene (scene, () => { });
		PlayerPrefs.SetInt ("World", 3);
		Game.Downloaded ();
		FadeManager.Instance.LoadLevel ("Map", 0.1f);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
		Game.Get<ChangeScene> ("MapManager").Changescene ("StorySelect");
		Assert.True (Game.Run (() => Application.loadedLevelName == "StorySelect" && !FadeManager.Instance.SceneChange));
		Host.Frame ();
		Assert.Equal ("Map", PlayerPrefs.GetString ("Back_StorySelect"));
		Assert.NotNull (GameObject.Find ("StoryButton2"));
		Assert.Null (GameObject.Find ("StoryButton3"));
		Game.Get<Scenetoback> ("StorySelect(Clone)").Gotoback ();
		Assert.True (Game.Run (() => !FadeManager.Instance.SceneChange));
		Assert.Equal ("Map", Application.loadedLevelName);

		Game.Get<ChangeScene> ("MapManager").Changescene ("Message");
		Assert.True (Game.Run (() => Application.loadedLevelName == "Message" && !FadeManager.Instance.SceneChange));
		Assert.Equal ("Map", PlayerPrefs.GetString ("Lastscene"));
		Assert.True (Game.Run (() => GameObject.Find ("popup_message(Clone)") != null, 10));
		Assert.Equal ("GameUI", GameObject.Find ("popup_message(Clone)").transform.parent.name);
		Transform back = GameObject.Find ("Back").transform;
		Vector3 before = back.position;
		Host.Frame (10);
		Assert.Equal (-0.01f, back.position.x - before.x, 3);
		Assert.Equal (0.01f, back.position.y - before.y, 3);
	}
}

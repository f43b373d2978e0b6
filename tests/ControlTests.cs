using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ControlTests
{
	[Fact]
	public void StartPauseHiSpeedSwipeAndReset ()
	{
		Game.Fresh ();
		Game.Play (1);
		Camera around = Game.Get<Camera> ("AroundCamera");
		Assert.Equal (GameMode.Gamemode.start, Game.Mode.gamemode);
		Assert.Equal (0f, around.depth);
		Assert.Equal (4.7f, around.orthographicSize, 3);
		Game.Start ();
		Assert.Equal (-3f, around.depth);
		Assert.Equal (1f, Time.timeScale);

		GameObject player = GameObject.FindWithTag ("Player");
		player.GetComponent<Pause> ().MenuUIActive ();
		Host.Frame ();
		Assert.Equal (GameMode.Gamemode.pause, Game.Mode.gamemode);
		GameObject menu = GameObject.Find ("MenuUI");
		menu.GetComponent<MenuManager> ().DisactiveMenuUI ();
		Assert.Equal (GameMode.Gamemode.game, Game.Mode.gamemode);
		Assert.False (menu.activeSelf);

		Move move = Game.Get<Move> ("Charactor");
		move.Change_Stop ();
		move.Change_Stop ();
		Assert.Equal (GameMode.Gamemode.pause, Game.Mode.gamemode);
		Assert.Equal (-1f, Game.Get<Camera> ("MoveCamera").depth);
		Vector3 from = Game.Screen ("MainCamera", 2, 2);
		Host.Mouse (from.x, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x - 300, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x - 300, from.y, false);
		Host.Frame ();
		Assert.True (Game.Get<SwipeControll> ("MoveCamera").edge_right);
		Assert.False (Game.Get<SwipeControll> ("MoveCamera").edge_left);
		Assert.Equal (3.96f, GameObject.Find ("MoveCamera").transform.position.x, 2);
		around.gameObject.AddComponent<PinchControll> ();
		Host.Frame ();
		Assert.Equal (4.7f, around.orthographicSize, 3);
		Host.Touches (new Vector2 (100, 300), new Vector2 (200, 300));
		Host.Frame ();
		Host.Touches (new Vector2 (50, 300), new Vector2 (250, 300));
		Host.Frame ();
		Host.Touches (null);
		Assert.Equal (3f, around.orthographicSize, 3);
		Host.Frame (20);
		move.Change_Stop ();
		Assert.Equal (GameMode.Gamemode.game, Game.Mode.gamemode);

		move.Change_Hispeed ();
		Assert.Equal (2f, Time.timeScale);
		move.Change_Hispeed ();
		Assert.Equal (1f, Time.timeScale);

		GameObject chara = GameObject.Find ("Charactor");
		player.GetComponent<Reset> ().StageReset ("1-1");
		Assert.True (Game.Run (() => GameObject.Find ("Charactor") != chara, 20));
	}
}

public class HintTests
{
	static GameObject OpenHintPopup ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		GameObject.FindWithTag ("Player").GetComponent<Pause> ().MenuUIActive ();
		Host.Frame ();
		GameObject.Find ("MenuUI").GetComponent<MenuManager> ().ShowMap ();
		Host.Frame ();
		return GameObject.Find ("Menu_HintPop");
	}

	[Fact]
	public void AFinishedAdMarksTheFirstHintBlock ()
	{
		GameObject pop = OpenHintPopup ();
		Assert.Equal ("popup_2_2", Game.Get<UnityEngine.UI.Image> ("PopupHintNumber").sprite.name);
		pop.GetComponent<HintPublishTrigger> ().ShowHint ();
		Host.Frame (2);
		Assert.Equal (1, PlayerPrefs.GetInt ("WatchHintcount"));
		GameObject first = GameObject.Find ("HintBlock" + PlayerPrefs.GetInt ("Hintnumber0"));
		Assert.True (first.GetComponent<HintBlockScript> ().on_hint);
		Assert.False (GameObject.Find ("HintBlock" + PlayerPrefs.GetInt ("Hintnumber1")).GetComponent<HintBlockScript> ().on_hint);
		Assert.Null (GameObject.Find ("MenuUI"));
		Assert.Equal (0f, Game.Get<Camera> ("AroundCamera").depth);
		Assert.Equal (1f, Game.Get<UnityEngine.UI.Image> ("Hint_Switch").color.a);
	}

	[Fact]
	public void AFailedAdOpensTheHintError ()
	{
		Advertisement.isSupported = false;
		try {
			GameObject pop = OpenHintPopup ();
			pop.GetComponent<HintPublishTrigger> ().ShowHint ();
			Host.Frame (2);
			Assert.Same (GameObject.Find ("MenuUI").transform, GameObject.Find ("Hint_error(Clone)").transform.parent);
			Assert.Equal (0, PlayerPrefs.GetInt ("WatchHintcount"));
		} finally {
			Advertisement.isSupported = true;
		}
	}
}

public class TutorialTests
{
	[Fact]
	public void TheTutorialGoalWaitsForTheBundleThenGoesToTheMap ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Tutorial");
		Assert.True (Game.Run (() => PlayerPrefs.GetInt ("Firstload") == 1, 10));
		Assert.Equal (1, PlayerPrefs.GetInt ("StartUp"));
		LoadBundle_Stage bundle = Game.Get<LoadBundle_Stage> ("BundleManager");
		bundle.loadprogress = 0.5f;
		Host.Frame (600);
		Assert.Equal ("Tutorial", Application.loadedLevelName);
		Assert.Equal (GameMode.Gamemode.goal, Game.Mode.gamemode);
		bundle.loadprogress = 1;
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map", 100));
		Assert.Equal (0, PlayerPrefs.GetInt ("Item0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
	}
}

public class TutorialPartsTests
{
	static GameObject Trigger (string name, float x, params System.Type[] scripts)
	{
		return KuromaruHost.Scenes.At (KuromaruHost.Scenes.Box (KuromaruHost.Scenes.Make (name, GameObject.Find ("Tutorial").transform, scripts), 0.4f, 2, true), x, 1);
	}

	[Fact]
	public void TheTutorialsBlockUiAndRespawn ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Tutorial");
		GameObject ui = GameObject.Find ("GameUI");
		KuromaruHost.Scenes.Tagged (KuromaruHost.Scenes.Make ("OldHint", ui.transform), "TutorialUI");
		CreateTutorialBlock create = Trigger ("Create", 1, typeof (CreateTutorialBlock)).GetComponent<CreateTutorialBlock> ();
		create.tutorialblock = Host.Asset (() => KuromaruHost.Scenes.Make ("Block", null, typeof (AutoMoveBlock)));
		create.pos = new Vector2 (5, 6);
		create.move = new Vector2 (1, 1);
		create.countdown = 2;
		create.blocknumber = 1;
		Trigger ("MoveBlock", 1.8f, typeof (MoveTutorialBlock)).GetComponent<MoveTutorialBlock> ().moveblocknumber = 1;
		TutorialManager manager = Trigger ("Explain", 2.4f, typeof (TutorialManager)).GetComponent<TutorialManager> ();
		manager.TutorialObj_out = true;
		manager.TutorialObj_in = new[] { Host.Asset (() => KuromaruHost.Scenes.At (KuromaruHost.Scenes.Make ("NewHint", null, typeof (UnityEngine.UI.Image), typeof (TutorialUIDelay)), 10, 20)) };
		manager.TutorialObj_in[0].GetComponent<TutorialUIDelay> ().countdown = 5;
		GameObject flag = KuromaruHost.Scenes.Make ("Flag", null);
		flag.SetActive (false);
		Trigger ("Flagger", 2.4f, typeof (ActiveTutorialFlag)).GetComponent<ActiveTutorialFlag> ().flag = flag;
		Trigger ("Fieldout", 3.2f, typeof (Fieldout));
		GameObject chara = GameObject.Find ("Charactor");

		Assert.True (Game.Run (() => GameObject.Find ("TutorialBlock1") != null, 100));
		Assert.Equal (2, GameObject.FindWithTag ("Player").GetComponent<stagedata> ().num[0]);
		Host.Frame (10);
		Assert.Equal (new Vector3 (6, 5, 0), GameObject.Find ("TutorialBlock1").transform.position);
		Assert.True (Game.Run (() => chara.transform.position.x > 1.5f, 100));
		Host.Frame (10);
		Assert.Equal (new Vector3 (6, 3, 0), GameObject.Find ("TutorialBlock1").transform.position);
		Assert.True (Game.Run (() => GameObject.Find ("NewHint(Clone)") != null, 100));
		Assert.Null (GameObject.Find ("OldHint"));
		Assert.True (flag.activeSelf);
		GameObject hint = GameObject.Find ("NewHint(Clone)");
		Assert.Same (ui.transform, hint.transform.parent);
		Assert.Equal (new Vector3 (10, 20, 0), hint.transform.localPosition);
		Assert.Equal (0f, hint.GetComponent<UnityEngine.UI.Image> ().color.a);
		Host.Frame (8);
		Assert.Equal (1f, hint.GetComponent<UnityEngine.UI.Image> ().color.a);

		Assert.True (Game.Run (() => chara == null, 200));
		GameObject again = GameObject.Find ("Charactor");
		Assert.Same (GameObject.Find ("Tutorial").transform, again.transform.parent);
		Assert.Equal (new Vector3 (0, 0.95f, 0), again.transform.position);
	}
}

/*
 * Drives a played stage through the player's controls and checks what each changes: game mode,
 * cameras, button sprites, time scale, the hint popup and the tutorial's scripted run. Every test
 * starts with Game.Fresh, which rebuilds scenes and prefs. The ad stub's static isSupported flag
 * survives that, so the failed-ad test resets it itself. Game.Run's second argument is a budget in
 * frames.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ControlTests
{
	static string Sprite (string name) { return Game.Get<UnityEngine.UI.Image> (name).sprite.name; }

	static float Alpha (string name) { return Game.Get<UnityEngine.UI.Image> (name).color.a; }

	[Fact]
	public void StartPauseHiSpeedSwipeAndReset ()
	{
		Game.Fresh ();
		Game.Play (1);
		Camera around = Game.Get<Camera> ("AroundCamera");
		// Before the start button is tapped, the mode is start and AroundCamera sits at depth 0
		// with size 4.7; Game.Start drops it to depth -3.
		Assert.Equal (GameMode.Gamemode.start, Game.Mode.gamemode);
		Assert.Equal (0f, around.depth);
		Assert.Equal (4.7f, around.orthographicSize, 3);
		Game.Start ();
		Assert.Equal (-3f, around.depth);
		Assert.Equal (1f, Time.timeScale);

		GameObject player = GameObject.FindWithTag ("Player");
		Assert.Equal ("pause_off", Sprite ("PauseButton"));
		player.GetComponent<Pause> ().MenuUIActive ();
		// MenuUIActive shows in mode and sprite only after a frame. DisactiveMenuUI below changes
		// the mode at once and the sprite one frame later.
		Host.Frame ();
		Assert.Equal (GameMode.Gamemode.pause, Game.Mode.gamemode);
		Assert.Equal ("pause_on", Sprite ("PauseButton"));
		GameObject menu = GameObject.Find ("MenuUI");
		menu.GetComponent<MenuManager> ().DisactiveMenuUI ();
		Assert.Equal (GameMode.Gamemode.game, Game.Mode.gamemode);
		Assert.False (menu.activeSelf);
		Host.Frame ();
		Assert.Equal ("pause_off", Sprite ("PauseButton"));

		Move move = Game.Get<Move> ("Charactor");
		// After two calls in a row the game is paused and MoveCamera is at depth -1; the swipe
		// below is checked in that state.
		move.Change_Stop ();
		move.Change_Stop ();
		Assert.Equal (GameMode.Gamemode.pause, Game.Mode.gamemode);
		Assert.Equal (-1f, Game.Get<Camera> ("MoveCamera").depth);
		// The swipe starts at the screen point where MainCamera shows world (2, 2), not at fixed
		// pixels. Dragging 300 pixels left sets edge_right and lights the left arrow at alpha 1.
		Vector3 from = Game.Screen ("MainCamera", 2, 2);
		Host.Mouse (from.x, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x - 300, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x - 300, from.y, false);
		Host.Frame ();
		Assert.True (Game.Get<SwipeControll> ("MoveCamera").edge_right);
		Assert.False (Game.Get<SwipeControll> ("MoveCamera").edge_left);
		Assert.Equal (0f, Alpha ("Vector_right"));
		Assert.Equal (1f, Alpha ("Vector_left"));
		// Over 27 frames the arrow fades back to 0 and MoveCamera settles at x 3.96.
		Host.Frame (27);
		Assert.Equal (0f, Alpha ("Vector_left"));
		Assert.Equal (3.96f, GameObject.Find ("MoveCamera").transform.position.x, 2);
		// A mouse with no touch screen swipes as a finger does.
		Host.Touches ();
		// The empty Touches call above gives an empty array rather than null, so the mouse is read
		// as the only finger until Touches(null).
		Host.Mouse (from.x, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x + 100, from.y, true);
		Host.Frame ();
		Host.Mouse (from.x + 100, from.y, false);
		Host.Frame ();
		Host.Touches (null);
		// The 100-pixel drag right brings MoveCamera back from 3.96 to 3.02. A one-finger drag
		// leaves the zoom at 4.7.
		Assert.Equal (3.02f, GameObject.Find ("MoveCamera").transform.position.x, 2);
		Assert.Equal (4.7f, around.orthographicSize, 3);
		// Two touches 100 pixels apart that spread to 200 apart make a pinch, which takes
		// AroundCamera's orthographicSize from 4.7 to 3.
		Host.Touches (new Vector2 (100, 300), new Vector2 (200, 300));
		Host.Frame ();
		Host.Touches (new Vector2 (50, 300), new Vector2 (250, 300));
		Host.Frame ();
		Host.Touches (null);
		Assert.Equal (3f, around.orthographicSize, 3);
		Host.Frame (20);
		// One more Change_Stop returns to game mode.
		move.Change_Stop ();
		Assert.Equal (GameMode.Gamemode.game, Game.Mode.gamemode);

		// Change_Hispeed sets Time.timeScale to 2 at once and a second call sets it back to 1; the
		// button sprite follows only after a frame.
		move.Change_Hispeed ();
		Assert.Equal (2f, Time.timeScale);
		Host.Frame ();
		Assert.Equal ("hispeed_on", Sprite ("HispeedButton"));
		move.Change_Hispeed ();
		Assert.Equal (1f, Time.timeScale);
		Host.Frame ();
		Assert.Equal ("hispeed_off", Sprite ("HispeedButton"));

		GameObject chara = GameObject.Find ("Charactor");
		// StageReset rebuilds the stage, so within 20 frames Find returns a new Charactor object
		// instead of the old one.
		player.GetComponent<Reset> ().StageReset ("1-1");
		Assert.True (Game.Run (() => GameObject.Find ("Charactor") != chara, 20));
	}
}

public class HintTests
{
	/// <summary>
	/// Starts stage 1, opens the menu, checks the MaxHint and CurrentHint sprites, then opens the
	/// map's hint popup and returns it.
	/// </summary>
	static GameObject OpenHintPopup ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		GameObject.FindWithTag ("Player").GetComponent<Pause> ().MenuUIActive ();
		Host.Frame ();
		Assert.Equal ("hint_2", Game.Get<UnityEngine.UI.Image> ("MaxHint").sprite.name);
		Assert.Equal ("hint_0", Game.Get<UnityEngine.UI.Image> ("CurrentHint").sprite.name);
		GameObject.Find ("MenuUI").GetComponent<MenuManager> ().ShowMap ();
		Host.Frame ();
		return GameObject.Find ("Menu_HintPop");
	}

	[Fact]
	public void AFinishedAdMarksTheFirstHintBlock ()
	{
		GameObject pop = OpenHintPopup ();
		Assert.Equal ("popup_2_2", Game.Get<UnityEngine.UI.Image> ("PopupHintNumber").sprite.name);
		// With isSupported left true the hint is granted. Two frames later one watched hint is
		// counted, the block named by Hintnumber0 is marked, the menu is closed and AroundCamera
		// is back at depth 0.
		pop.GetComponent<HintPublishTrigger> ().ShowHint ();
		Host.Frame (2);
		Assert.Equal (1, PlayerPrefs.GetInt ("WatchHintcount"));
		GameObject first = GameObject.Find ("HintBlock" + PlayerPrefs.GetInt ("Hintnumber0"));
		Assert.True (first.GetComponent<HintBlockScript> ().on_hint);
		Assert.False (GameObject.Find ("HintBlock" + PlayerPrefs.GetInt ("Hintnumber1")).GetComponent<HintBlockScript> ().on_hint);
		Assert.Null (GameObject.Find ("MenuUI"));
		Assert.Equal (0f, Game.Get<Camera> ("AroundCamera").depth);
		Assert.Equal (1f, Game.Get<UnityEngine.UI.Image> ("Hint_Switch").color.a);
		GameObject.FindWithTag ("Player").GetComponent<Pause> ().MenuUIActive ();
		Host.Frame ();
		// Reopening the menu shows CurrentHint at hint_1 after the one hint used.
		Assert.Equal ("hint_1", Game.Get<UnityEngine.UI.Image> ("CurrentHint").sprite.name);
	}

	[Fact]
	public void AFailedAdOpensTheHintError ()
	{
		// With isSupported false the stub is never initialized and Show reports Failed. The flag
		// is static and Fresh does not reset it, so the finally block restores it.
		Advertisement.isSupported = false;
		try {
			GameObject pop = OpenHintPopup ();
			pop.GetComponent<HintPublishTrigger> ().ShowHint ();
			Host.Frame (2);
			// A failed ad adds a Hint_error clone under MenuUI and counts no hint.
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
		// Loading Tutorial on fresh prefs sets Firstload and StartUp to 1 within 10 frames.
		Assert.True (Game.Run (() => PlayerPrefs.GetInt ("Firstload") == 1, 10));
		Assert.Equal (1, PlayerPrefs.GetInt ("StartUp"));
		LoadBundle_Stage bundle = Game.Get<LoadBundle_Stage> ("BundleManager");
		// At half progress the tutorial still reaches its goal, yet 300 more frames stay in
		// Tutorial. Only full loadprogress moves on to the Map, with Stage at 1 and Item0 still 0.
		bundle.loadprogress = 0.5f;
		Assert.True (Game.Run (() => Game.Mode.gamemode == GameMode.Gamemode.goal, 1500));
		Host.Frame (300);
		Assert.Equal ("Tutorial", Application.loadedLevelName);
		bundle.loadprogress = 1;
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map", 100));
		Assert.Equal (0, PlayerPrefs.GetInt ("Item0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Stage"));
	}

	[Fact]
	public void TheDemoBlockFillsThePitAfterTheFirstFallAndTheNextLifeCrosses ()
	{
		Game.Fresh ();
		Host.LoadLevel ("Tutorial");
		GameObject ui = GameObject.Find ("GameUI");
		GameObject chara = GameObject.Find ("Charactor");
		GameObject trap = GameObject.Find ("TutorialShutter");
		// OldHint lasts until one frame after TutorialBlock1 appears. A hint_block then replaces
		// it under GameUI, 100 units up, fading from alpha 0 to 1 in 8 frames.
		Assert.NotNull (GameObject.Find ("OldHint"));
		Assert.True (Game.Run (() => GameObject.Find ("TutorialBlock1") != null, 100));
		Transform block = GameObject.Find ("TutorialBlock1").transform;
		Assert.Equal (2, GameObject.FindWithTag ("Player").GetComponent<stagedata> ().num[0]);
		Host.Frame ();
		Assert.Null (GameObject.Find ("OldHint"));
		GameObject hint = GameObject.Find ("hint_block(Clone)");
		Assert.Same (ui.transform, hint.transform.parent);
		Assert.Equal (new Vector3 (0, 100, 0), hint.transform.localPosition);
		Assert.Equal (0f, hint.GetComponent<UnityEngine.UI.Image> ().color.a);
		Host.Frame (8);
		Assert.Equal (1f, hint.GetComponent<UnityEngine.UI.Image> ().color.a);
		Assert.True (Game.Run (() => block.position == new Vector3 (6.5f, 2, 0), 100));
		Assert.True (Game.Run (() => GameObject.Find ("Flag") != null, 200));

		// The first Charactor falls and is destroyed, so it compares equal to null as a destroyed
		// Unity object does. By then the demo block has dropped from (6.5, 2) to (6.5, 0) to fill
		// the pit, and hint_fall shows.
		Assert.True (Game.Run (() => chara == null, 400));
		Assert.Equal (new Vector3 (6.5f, 0, 0), block.position);
		Assert.NotNull (GameObject.Find ("hint_fall(Clone)"));
		// The next Charactor starts under Tutorial at (0, 0.95). The TutorialShutter is replaced
		// within 5 frames, and this life passes x 10 with the switch pressed.
		GameObject again = GameObject.Find ("Charactor");
		Assert.Same (GameObject.Find ("Tutorial").transform, again.transform.parent);
		Assert.Equal (new Vector3 (0, 0.95f, 0), again.transform.position);
		Assert.True (Game.Run (() => trap == null && GameObject.Find ("TutorialShutter") != null, 5));
		Assert.True (Game.Run (() => again.transform.position.x > 10, 600));
		Assert.True (Game.Get<ButtonPush> ("Switch").on_switch);
	}
}

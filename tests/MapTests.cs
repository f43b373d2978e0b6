/*
 * Loads the Map scene under chosen PlayerPrefs and checks how it shows progress: the line to a
 * newly reached stage growing while that stage fades in, clear marks taken from each stage's item
 * value, the move to the last world once every item is complete, a new-world popup shown only
 * once, and paging between worlds. EnterMap sets SuddenLineNum one below the stage, so the map
 * animates the line up to that stage, then loads Map and runs one frame. Swipe imitates a drag: it
 * presses, moves the scroll content by hand, then releases, running a frame after each step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	static void EnterMap (int stage, int world)
	{
		// Example: stage 9 stores SuddenLineNum 8.
		PlayerPrefs.SetInt ("SuddenLineNum", stage - 1);
		PlayerPrefs.SetInt ("Stage", stage);
		PlayerPrefs.SetInt ("World", world);
		Host.LoadLevel ("Map");
		Host.Frame ();
	}

	static Image Image (string name) { return Game.Get<Image> (name); }

	// A finger dragging the shown world 100 to the left, then lifted.
	static void Swipe (ScrollRect scroll)
	{
		Host.Mouse (200, 300, true);
		scroll.content.localPosition = new Vector3 (-100, 0, 0);
		Host.Frame ();
		Host.Mouse (200, 300, false);
		Host.Frame ();
	}

	[Fact]
	public void AfterAClearTheNewStageLineGrowsAndTheStageFadesIn ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Item1", 1);
		PlayerPrefs.SetInt ("World", 1);
		PlayerPrefs.SetInt ("Stage", 2);
		PlayerPrefs.SetInt ("SuddenLineNum", 1);
		PlayerPrefs.SetInt ("WatchHintcount", 2);
		Host.LoadLevel ("Map");
		Host.Frame (20);
		// Stage 3 has not been reached, so no object for it exists.
		Assert.Null (GameObject.Find ("Stage3"));
		Assert.Equal ("n_clear", Image ("Stage1").transform.FindChild ("ClearMark").GetComponent<Image> ().sprite.name);
		Assert.False (Image ("Stage2").transform.FindChild ("ClearMark").gameObject.activeSelf);
		// Stage 2 starts fully transparent and has no clear mark until the line reaches it.
		Assert.Equal (0f, Image ("Stage2").color.a);
		Assert.True (Game.Get<MapAnimation> ("MapManager").mapanimation);
		// WatchHintcount is already back at 0 while the map animation runs.
		Assert.Equal (0, PlayerPrefs.GetInt ("WatchHintcount"));
		// The animation finishes by raising SuddenLineNum to the current stage, 2; by then the
		// line is full and Stage2 opaque.
		Assert.True (Game.Run (() => PlayerPrefs.GetInt ("SuddenLineNum") == 2, 300));
		Assert.Equal (1f, Image ("StageselectLine2").fillAmount);
		Assert.Equal (1f, Image ("Stage2").color.a);
		// Amount1 comes to about one seventh after one line, compared to two decimal places.
		Assert.Equal (1f / 7, PlayerPrefs.GetFloat ("Amount1"), 2);
		Host.Frame ();
		// The animation flag drops one frame after the line completes.
		Assert.False (Game.Get<MapAnimation> ("MapManager").mapanimation);
	}

	[Fact]
	public void ClearMarksAndTheLastWorld ()
	{
		Game.Fresh ();
		// Items 1 to 56 are set to 2 except Item3, which gets 1; a value of 2 shows p_clear and a
		// value of 1 shows n_clear.
		for (int i = 1; i <= 56; i++) PlayerPrefs.SetInt ("Item" + i, i == 3 ? 1 : 2);
		PlayerPrefs.SetInt ("Stage", 57);
		PlayerPrefs.SetInt ("World", 7);
		Host.LoadLevel ("Map");
		Host.Frame (2);
		Assert.Equal ("p_clear", Image ("Stage1").transform.FindChild ("ClearMark").GetComponent<Image> ().sprite.name);
		Assert.Equal ("n_clear", Image ("Stage3").transform.FindChild ("ClearMark").GetComponent<Image> ().sprite.name);
		Assert.Equal (7, PlayerPrefs.GetInt ("World"));
		PlayerPrefs.SetInt ("Item3", 2);
		Host.LoadLevel ("Map");
		Host.Frame (2);
		// Once all 56 items are 2, reloading moves World from 7 to 8 and marks the last world
		// completed.
		Assert.Equal (8, PlayerPrefs.GetInt ("World"));
		Assert.True (Game.Get<LastWorldManager> ("MapManager").is_completed);
	}

	[Fact]
	public void ANewWorldsPopupShowsOnceAndCloses ()
	{
		Game.Fresh ();
		// Amount1_2 and MiddleLine are preset so that entering stage 9 of world 2 brings up that
		// world's popup.
		PlayerPrefs.SetFloat ("Amount1_2", 1);
		PlayerPrefs.SetInt ("MiddleLine", 1);
		EnterMap (9, 2);
		Assert.True (Game.Run (() => GameObject.Find ("Popup_1(Clone)") != null, 300));
		Assert.Equal ("NomoveCanvas", GameObject.Find ("Popup_1(Clone)").transform.parent.name);
		Assert.True (GameObject.Find ("Popup_Back").activeSelf);
		Assert.True (Game.Get<AdMobManager> ("AdMobManager").is_popup);
		// PopupWatch records the popup as seen, so the later reload runs 300 frames without
		// showing it again.
		Assert.Equal (1, PlayerPrefs.GetInt ("PopupWatch"));
		Game.Get<Destroypopup> ("Popup_1(Clone)").Destroypopupobj ();
		Host.Frame ();
		Assert.Null (GameObject.Find ("Popup_1(Clone)"));
		Assert.Null (GameObject.Find ("Popup_Back"));
		Host.LoadLevel ("Map");
		Host.Frame (300);
		Assert.Null (GameObject.Find ("Popup_1(Clone)"));
	}

	[Fact]
	public void TheWorldPagesFollowTheLineAndTheSwipe ()
	{
		Game.Fresh ();
		EnterMap (9, 2);
		ScrollRect scroll = Game.Get<ScrollRect> ("ScrollView");
		Assert.Equal ("World1", scroll.content.name);
		// MiddleLine becomes 1 as the line crosses into world 2, and one frame later the scroll
		// shows World2.
		Assert.True (Game.Run (() => PlayerPrefs.GetInt ("MiddleLine") == 1, 200));
		Host.Frame ();
		Assert.Equal ("World2", scroll.content.name);

		// LastContent 1 makes the reloaded map open on World1, ready to be swiped.
		PlayerPrefs.SetInt ("LastContent", 1);
		Host.LoadLevel ("Map");
		Host.Frame ();
		scroll = Game.Get<ScrollRect> ("ScrollView");
		Assert.Equal ("World1", scroll.content.name);
		Swipe (scroll);
		Assert.Equal ("World2", scroll.content.name);
		Assert.Equal (2, PlayerPrefs.GetInt ("LastContent"));
		Host.Frame ();
		// After the swipe World1 sits 1299 units left of World2, to one decimal place.
		Assert.Equal (GameObject.Find ("World2").transform.localPosition.x - 1299, GameObject.Find ("World1").transform.localPosition.x, 1);
		Swipe (scroll);
		// A second swipe stays on World2, the last world reached.
		Assert.Equal ("World2", scroll.content.name);
	}
}

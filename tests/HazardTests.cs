/*
 * Plays stages through the Game and Host helpers and checks the hazards a stage can hold: a wall
 * that turns the character back so it falls out, an enemy that kills unless a dropped block turns
 * it, a switch that opens a shutter, and a spring that launches the character. Play resets all
 * state and stores the stage in PlayerPrefs before loading it. Cleared then expects the Map scene
 * and a stored stage one higher. Block drops happen before Game.Start; enemy animation and
 * movement are checked only after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// The character is looked up by name on every read, so after a death this returns the rebuilt
	/// object while a saved local still holds the old one.
	/// </summary>
	static GameObject Chara { get { return GameObject.Find ("Charactor"); } }

	static void Play (int stage)
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", stage);
		Game.Play (stage);
	}

	static void Cleared (int stage)
	{
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map", 800));
		// Example: clearing stage 4 must leave the Stage pref at 5.
		Assert.Equal (stage + 1, PlayerPrefs.GetInt ("Stage"));
	}

	[Fact]
	public void TurnedBackByAWallKuromaruFallsOutAndTheStageIsRebuilt ()
	{
		Play (1);
		Game.Drop ("AroundCamera", 3, 3);
		Game.Drop ("AroundCamera", 3, 5);
		// Both drops draw from stock 0, which is empty here; the rebuilt stage restores it to 2.
		Assert.Equal (0, GameObject.FindWithTag ("Player").GetComponent<stagedata> ().num[0]);
		Game.Start ();
		GameObject chara = Chara;
		// A vec of -1 marks the moment the wall has turned the character back.
		Assert.True (Game.Run (() => chara.GetComponent<Move> ().vec == -1, 300));
		Host.Frame ();
		Assert.InRange (chara.transform.position.x, 1.5f, 2.5f);
		Assert.Equal (180f, chara.transform.rotation.eulerAngles.y, 1);
		// BackJudgea lying to the right of the character confirms it now faces left.
		Assert.True (GameObject.Find ("BackJudgea").transform.position.x > chara.transform.position.x);
		Assert.True (Game.Run (() => Game.Mode.gamemode == GameMode.Gamemode.death, 600));
		Assert.True (chara.transform.position.x < -3);
		Assert.False (chara.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (1, Host.Played (chara.GetComponent<AudioSource> ()).Count (c => c == "DeathSE"));
		// The saved object differing from the current lookup shows the stage has been rebuilt with
		// a new character.
		Assert.True (Game.Run (() => Chara != chara, 100));
		Host.Frame (2);
		Assert.Equal (0f, Chara.transform.position.x, 2);
		// The rebuild removes every placed block and puts the mode back to start.
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Block"));
		Assert.Equal (2, GameObject.FindWithTag ("Player").GetComponent<stagedata> ().num[0]);
		Assert.Equal (GameMode.Gamemode.start, Game.Mode.gamemode);
	}

	[Fact]
	public void TheEnemyTurnsAtTheWallAndKillsUnlessABlockTurnsIt ()
	{
		Play (4);
		GameObject enemy = GameObject.Find ("Enemy");
		// The enemy's animator is held at speed 0 until Game.Start, then runs at 1.
		Assert.Equal (0f, enemy.GetComponent<Animator> ().speed);
		Game.Start ();
		Assert.Equal (1f, enemy.GetComponent<Animator> ().speed);
		Assert.True (Game.Run (() => enemy.GetComponent<Enemy0_Move> ().vec == -1, 200));
		Assert.InRange (enemy.transform.position.x, 10.5f, 11f);
		GameObject chara = Chara;
		Assert.True (Game.Run (() => Game.Mode.gamemode == GameMode.Gamemode.death, 400));
		// Dying while left of the enemy shows the turned enemy walked into the character.
		Assert.True (chara.transform.position.x < enemy.transform.position.x);
		Assert.True (Game.Run (() => Chara != chara && Chara != null, 200));
		Host.Frame (2);
		// A block dropped at (9, 3) on the rebuilt stage turns the enemy, so the second run clears
		// stage 4.
		Game.Drop ("AroundCamera", 9, 3);
		Game.Start ();
		Cleared (4);
	}

	[Fact]
	public void TheSwitchOpensTheShutter ()
	{
		Play (3);
		Game.Start ();
		Assert.True (Game.Run (() => Game.Get<ButtonPush> ("Switch").on_switch, 300));
		Host.Frame ();
		Assert.Equal ("switch_on", Game.Get<SpriteRenderer> ("Switch").sprite.name);
		Host.Frame (5);
		// Five frames after the switch sprite changes, Shutter1 is inactive; the whole Shutter is
		// gone within 20 more frames.
		Assert.False (GameObject.Find ("Shutter").transform.FindChild ("Shutter1").gameObject.activeSelf);
		Assert.True (Game.Run (() => GameObject.Find ("Shutter") == null, 20));
		Cleared (3);
	}
}

public class SpringTests
{
	[Fact]
	public void LandingOnASpringShrinksItAndItsClipLaunchesKuromaru ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 2);
		Game.Play (2);
		Game.Start ();
		GameObject spring = GameObject.Find ("Spring");
		GameObject chara = GameObject.Find ("Charactor");
		// Landing sets the spring's shrink flag, and its SpringJudge records the landing
		// character.
		Assert.True (Game.Run (() => spring.GetComponent<Animator> ().GetBool ("shrink"), 300));
		Assert.Same (chara, spring.GetComponentInChildren<SpringJudge> ().chara);
		Assert.Equal ("item_1", Game.Get<UnityEngine.UI.Image> ("item_current").sprite.name);
		// The launch gives an upward velocity above 9 within 20 frames, plays jump05, sets the
		// jump flag and clears shrink.
		Assert.True (Game.Run (() => chara.GetComponent<Rigidbody2D> ().velocity.y > 9, 20));
		Assert.Contains ("jump05", Host.Played (chara.GetComponent<AudioSource> ()));
		Assert.True (chara.GetComponent<Animator> ().GetBool ("jump"));
		Assert.False (spring.GetComponent<Animator> ().GetBool ("shrink"));
		Host.Frame (30);
		Assert.True (chara.transform.position.y > 4);
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map", 600));
		// Clearing stage 2 this way stores 2 in Item2.
		Assert.Equal (2, PlayerPrefs.GetInt ("Item2"));
	}
}

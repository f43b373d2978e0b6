/*
 * Checks placing, carrying and dropping blocks and the character walking over them. Blocks are
 * dropped through MainCamera screen points. Both Block and CarryBlock tags are counted, so a block
 * being carried is still found. Stock is read from the player's stagedata num array. WalkTests
 * drops one block in the character's path and follows it up the step and down again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlockTests
{
	static GameObject player { get { return GameObject.FindWithTag ("Player"); } }
	static int Stock { get { return player.GetComponent<stagedata> ().num[0]; } }

	static GameObject[] Blocks () { return GameObject.FindGameObjectsWithTag ("Block").Concat (GameObject.FindGameObjectsWithTag ("CarryBlock")).ToArray (); }

	static void Drop (float x, float y) { Game.Drop ("MainCamera", x, y); }

	[Fact]
	public void PlaceCancelAndRunOutOfStock ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		Drop (6, 3);
		GameObject placed = Assert.Single (Blocks ());
		Assert.Equal ("Block", placed.tag);
		// A drop at height 3 settles at y 1 with z -2, so blocks fall onto the field beneath the
		// drop point.
		Assert.Equal (new Vector3 (6, 1, -2), placed.transform.position);
		Assert.Equal (1, Stock);
		// A drop at (9, 0) is refused: no block is added, the stock stays at 1 and CancelSE plays.
		Drop (9, 0);
		Assert.Single (Blocks ());
		Assert.Equal (1, Stock);
		Assert.Equal ("CancelSE", Host.Played (player.GetComponent<AudioSource> ()).Last ());
		Drop (10, 3);
		Assert.Equal (0, Stock);
		// With stock 0, a drop at 11 adds nothing, leaving two blocks, and the button sprite turns
		// to button_0.
		Drop (11, 3);
		Assert.Equal (2, Blocks ().Length);
		Assert.Equal ("button_0", Game.Get<UnityEngine.UI.Image> ("BlockButton0").sprite.name);
	}

	[Fact]
	public void AFlashingBlockIsPickedUpAgainUnderThePointer ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		Drop (6, 3);
		GameObject block = Blocks ()[0];
		Vector3 p = Game.Screen ("MainCamera", 6, 1);
		Host.Mouse (p.x, p.y, true);
		Host.Frame ();
		// Pressing over a placed block retags it CarryBlock and makes it TapJudge's carried block;
		// moving to (7, 3) and releasing lets it settle at (7, 1).
		Assert.Equal ("CarryBlock", block.tag);
		Assert.Same (block, player.GetComponent<TapJudge> ().CarryBlock);
		p = Game.Screen ("MainCamera", 7, 3);
		Host.Mouse (p.x, p.y, true);
		Host.Frame (2);
		Host.Mouse (p.x, p.y, false);
		Host.Frame (60);
		Assert.Equal (new Vector3 (7, 1, -2), block.transform.position);
	}

	[Fact]
	public void ABlockWithNothingUnderItFallsOntoTheBlockBelow ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		Drop (6, 3);
		Drop (6, 5);
		Assert.Equal (new[] { 1f, 2f }, Blocks ().Select (b => b.transform.position.y).OrderBy (y => y));
		// Removing the lower block leaves the upper one with nothing under it; within 60 frames it
		// falls to y 1.
		Object.Destroy (Blocks ().First (b => b.transform.position.y < 1.5f));
		Host.Frame (60);
		Assert.Equal (1f, Assert.Single (Blocks ()).transform.position.y);
	}

	[Fact]
	public void ATallBlockHangsBelowThePointerAndRestsOnTheField ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 5);
		Game.Play (5);
		Game.Start ();
		Vector3 p = Game.Screen ("MainCamera", 6, 3);
		Host.Mouse (p.x, p.y, true);
		// CreateBlock(1), with the pointer held at height 3, takes the tall block from stock 1; it
		// hangs with its centre at 2.5 and rests at 1.5 once released.
		player.GetComponent<TapJudge> ().CreateBlock (1);
		Host.Frame (3);
		Transform tall = player.GetComponent<TapJudge> ().CarryBlock.transform;
		Assert.Equal (new Vector3 (6, 2.5f, -2), tall.position);
		Host.Mouse (p.x, p.y, false);
		Host.Frame (60);
		Assert.Equal (new Vector3 (6, 1.5f, -2), tall.position);
		// Placing it empties stock 1.
		Assert.Equal (0, player.GetComponent<stagedata> ().num[1]);
	}
}

public class WalkTests
{
	[Fact]
	public void KuromaruClimbsAStepAndJumpsDownFromIt ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Drop ("AroundCamera", 3, 3);
		GameObject chara = GameObject.Find ("Charactor");
		// Before Start the character is grounded and the step block rests at y 1.
		Assert.True (chara.GetComponentInChildren<GroundJudge> ().isGrouded);
		Assert.Equal (1f, GameObject.FindWithTag ("Block").transform.position.y);
		Game.Start ();
		// Climbing lifts the character above 1.9 while x is between 2 and 3.5, and it leaves the
		// ground.
		Assert.True (Game.Run (() => chara.transform.position.y > 1.9f, 300));
		Assert.InRange (chara.transform.position.x, 2f, 3.5f);
		Assert.False (chara.GetComponentInChildren<GroundJudge> ().isGrouded);
		Assert.True (Game.Run (() => chara.transform.position.x > 4, 300));
		Assert.True (Game.Run (() => chara.GetComponentInChildren<GroundJudge> ().isGrouded, 100));
		// After passing x 4 it lands back at y 0.95, having played jump08 and StepSE.
		Assert.Equal (0.95f, chara.transform.position.y, 2);
		Assert.Contains ("jump08", Host.Played (chara.GetComponent<AudioSource> ()));
		Assert.Contains ("StepSE", Host.Played (chara.GetComponent<AudioSource> ()));
	}
}

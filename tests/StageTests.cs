using System.Linq;
using KuromaruHost;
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
		Assert.Equal (new Vector3 (6, 1, -2), placed.transform.position);
		Assert.Equal (1, Stock);
		Drop (9, 0);
		Assert.Single (Blocks ());
		Assert.Equal (1, Stock);
		Assert.Equal ("CancelSE", Host.Played (player.GetComponent<AudioSource> ()).Last ());
		Drop (10, 3);
		Assert.Equal (0, Stock);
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
		Object.Destroy (Blocks ().First (b => b.transform.position.y < 1.5f));
		Host.Frame (60);
		Assert.Equal (1f, Assert.Single (Blocks ()).transform.position.y);
	}
}

public class WalkTests
{
	static GameObject Wall (float x, float y)
	{
		return Scenes.At (Scenes.Box (Scenes.Tagged (new GameObject ("Wall"), "Block"), 1, 1, false), x, y);
	}

	[Fact]
	public void KuromaruClimbsAStepAndTurnsAtAWall ()
	{
		Game.Fresh ();
		Game.Play (1);
		Wall (3, 1);
		Wall (6, 1);
		Wall (6, 2);
		GameObject chara = GameObject.Find ("Charactor");
		chara.transform.position = new Vector3 (0, 3, 0);
		Host.Frame (3);
		Assert.False (chara.GetComponentInChildren<GroundJudge> ().isGrouded);
		Assert.True (Game.Run (() => chara.GetComponentInChildren<GroundJudge> ().isGrouded, 100));
		Assert.Equal (0.95f, chara.transform.position.y, 2);
		Game.Start ();
		Assert.True (Game.Run (() => chara.transform.position.y > 1.9f, 300));
		Assert.InRange (chara.transform.position.x, 2f, 3.5f);
		Assert.True (Game.Run (() => chara.GetComponent<Move> ().vec == -1, 300));
		Host.Frame ();
		Assert.InRange (chara.transform.position.x, 4.5f, 5.5f);
		Assert.Equal (180f, chara.transform.rotation.eulerAngles.y, 1);
		Assert.True (chara.GetComponentInChildren<GroundJudge> ().isGrouded);
		Assert.True (GameObject.Find ("BackJudgea").transform.position.x > chara.transform.position.x);
		Assert.Contains ("StepSE", Host.Played (chara.GetComponent<AudioSource> ()));
	}
}

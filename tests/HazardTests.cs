using System.Linq;
using KuromaruHost;
using UnityEngine;
using Xunit;

public class HazardTests
{
	static GameObject Thing (Transform parent, string name, string tag, float x, float y, params System.Type[] scripts)
	{
		GameObject go = Scenes.At (Scenes.Box (Scenes.Tagged (Scenes.Make (name, parent, scripts), tag), 1, 1, true), x, y);
		return go;
	}

	[Fact]
	public void FallingOutKillsKuromaruAndTheStageIsRebuilt ()
	{
		Game.Fresh ();
		Game.Play (1);
		Game.Start ();
		GameObject player = GameObject.FindWithTag ("Player");
		player.GetComponent<stagedata> ().num[0] = 0;
		GameObject chara = GameObject.Find ("Charactor");
		Thing (null, "Fieldout", "Untagged", chara.transform.position.x, chara.transform.position.y, typeof (Fieldout));
		Object.Destroy (GameObject.Find ("Fieldout"));
		Host.Frame (3);
		Assert.Equal (GameMode.Gamemode.death, Game.Mode.gamemode);
		Assert.False (chara.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (1, Host.Played (chara.GetComponent<AudioSource> ()).Count (c => c == "DeathSE"));
		Assert.True (Game.Run (() => GameObject.Find ("Charactor") != chara, 100));
		Host.Frame (2);
		Assert.Equal (0f, GameObject.Find ("Charactor").transform.position.x, 2);
		Assert.Equal (2, GameObject.FindWithTag ("Player").GetComponent<stagedata> ().num[0]);
		Assert.Equal (GameMode.Gamemode.start, Game.Mode.gamemode);
	}

	[Fact]
	public void ItemsSwitchesShuttersAndEnemies ()
	{
		Game.Fresh ();
		Host.Serve (Scenes.BundleUrl, ("1-1", () => {
			GameObject root = Scenes.Level (1);
			Thing (root.transform, "Bottle", "Item", 1.5f, 1, typeof (Rotate_item));
			GameObject trap = Scenes.Make ("Trap", root.transform);
			Thing (trap.transform, "Switch", "Untagged", 3, 0.7f, typeof (SpriteRenderer), typeof (ButtonPush));
			GameObject shutter = Scenes.At (Scenes.Make ("Shutter", trap.transform, typeof (ShutterMove)), 5, 1);
			shutter.GetComponent<ShutterMove> ().length = 2;
			shutter.GetComponent<ShutterMove> ().vec = new Vector2 (0, 1);
			for (int i = 1; i <= 2; i++) Scenes.At (Scenes.Make ("Shutter" + i, shutter.transform), 0, i - 1);
			GameObject enemy = Thing (root.transform, "Enemy", "Enemy", 9, 0.95f, typeof (Animator), typeof (Enemy0_Move), typeof (Enemy_Stopanimation));
			enemy.GetComponent<BoxCollider2D> ().isTrigger = false;
			enemy.AddComponent<Rigidbody2D> ();
			enemy.GetComponent<Enemy0_Move> ().vec = 1;
			Scenes.At (Scenes.Box (Scenes.Make ("EnemyGroundJudge", enemy.transform, typeof (GroundJudge)), 0.6f, 0.1f, true), 0, -0.5f);
			Scenes.At (Scenes.Box (Scenes.Make ("E_ReturnJudge", enemy.transform, typeof (Enemy0_Return)), 0.1f, 0.4f, true), 0.55f, 0);
			Thing (root.transform, "Wall", "Block", 11, 1).GetComponent<BoxCollider2D> ().isTrigger = false;
			return root;
		}));
		Game.Play (1);
		GameObject enemy = GameObject.Find ("Enemy");
		Host.Frame (3);
		Assert.Equal (0f, enemy.GetComponent<Animator> ().speed);
		Game.Start ();
		Assert.Equal (1f, enemy.GetComponent<Animator> ().speed);
		Assert.True (Game.Run (() => enemy.GetComponent<Enemy0_Move> ().vec == -1, 200));
		Assert.InRange (enemy.transform.position.x, 9.5f, 10f);
		Assert.True (Game.Run (() => GameObject.Find ("Bottle") == null, 200));
		GetItem items = GameObject.Find ("ObjectJudge").GetComponent<GetItem> ();
		Assert.True (items.completeitem);
		Host.Frame ();
		Assert.Equal ("item_1", Game.Get<UnityEngine.UI.Image> ("item_current").sprite.name);
		Assert.Equal ("item_1", Game.Get<UnityEngine.UI.Image> ("item_max").sprite.name);
		Assert.True (Game.Run (() => Game.Get<ButtonPush> ("Switch").on_switch, 200));
		Host.Frame ();
		Assert.Equal ("switch_on", Game.Get<SpriteRenderer> ("Switch").sprite.name);
		GameObject.Find ("Charactor").GetComponent<Move> ().enabled = false;
		Host.Frame (6);
		Assert.False (GameObject.Find ("Shutter").transform.FindChild ("Shutter1").gameObject.activeSelf);
		Assert.True (Game.Run (() => GameObject.Find ("Shutter") == null, 20));
	}
}

public class SpringTests
{
	[Fact]
	public void LandingOnASpringShrinksItAndItsClipLaunchesKuromaru ()
	{
		Game.Fresh ();
		Host.Serve (Scenes.BundleUrl, ("1-1", () => {
			GameObject root = Scenes.Level (1);
			GameObject spring = Scenes.At (Scenes.Box (Scenes.Tagged (Scenes.Make ("Spring", root.transform, typeof (SpriteRenderer), typeof (Animator), typeof (CarryBlock), typeof (SpringAction)), "Block"), 1, 1, false), 3, 1);
			spring.AddComponent<Rigidbody2D> ().isKinematic = true;
			Host.Clip (spring.GetComponent<Animator> (), "shrink", 0.2f, "Springaction");
			Scenes.At (Scenes.Box (Scenes.Make ("SpringJudge", spring.transform, typeof (SpringJudge)), 0.8f, 0.2f, true), 0, 0.55f);
			return root;
		}));
		Game.Play (1);
		Game.Start ();
		GameObject spring = GameObject.Find ("Spring");
		Assert.True (Game.Run (() => spring.GetComponent<Animator> ().GetBool ("shrink"), 300));
		GameObject chara = GameObject.Find ("Charactor");
		Assert.Same (chara, spring.GetComponentInChildren<SpringJudge> ().chara);
		Assert.True (Game.Run (() => chara.GetComponent<Rigidbody2D> ().velocity.y > 0, 20));
		Assert.Equal (10f, chara.GetComponent<Rigidbody2D> ().velocity.y, 0);
		Assert.True (chara.GetComponent<Animator> ().GetBool ("jump"));
		Assert.False (spring.GetComponent<Animator> ().GetBool ("shrink"));
		Assert.Equal ("jump05", Host.Played (chara.GetComponent<AudioSource> ()).Last ());
		Host.Frame (20);
		Assert.True (chara.transform.position.y > 4);
	}
}

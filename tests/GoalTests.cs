using KuromaruHost;
using UnityEngine;
using Xunit;

public class GoalTests
{
	// Serves these stages, those in items with one item on the way.
	static void Serve (int[] stages, params int[] items)
	{
		Host.Serve (Scenes.BundleUrl, System.Array.ConvertAll (stages, stage => ((stage - 1) / 8 + 1 + "-" + ((stage - 1) % 8 + 1), (System.Func<GameObject>)(() => {
			GameObject root = Scenes.Level (stage);
			if (System.Array.IndexOf (items, stage) >= 0) Scenes.At (Scenes.Box (Scenes.Tagged (Scenes.Make ("Bottle", root.transform), "Item"), 1, 1, true), 2, 1);
			return root;
		}))));
	}

	// Plays stage n to its goal and says where the game went.
	static string Clear (int stage)
	{
		foreach (string scene in new[] { "Story1", "Story7", "Complete" }) Host.Scene (scene, () => { });
		Game.Play (stage);
		Game.Start ();
		Assert.True (Game.Run (() => Application.loadedLevelName != "Stage" && !FadeManager.Instance.SceneChange, 1000));
		return Application.loadedLevelName;
	}

	[Fact]
	public void AWorldsLastStageLeadsToItsStoryOnce ()
	{
		Game.Fresh ();
		Serve (new[] { 2, 8 }, 2);
		PlayerPrefs.SetInt ("Stage", 8);
		Assert.Equal ("Story1", Clear (8));
		Assert.Equal (9, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (2, PlayerPrefs.GetInt ("World"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Story1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Item8"));
		Assert.Equal ("Map", Clear (8));
		Assert.Equal (2, PlayerPrefs.GetInt ("World"));
		Assert.Equal ("Map", Clear (2));
		Assert.Equal (2, PlayerPrefs.GetInt ("Item2"));
		Assert.Equal (9, PlayerPrefs.GetInt ("Stage"));
	}

	static void LateGame (int stage)
	{
		Game.Fresh ();
		Serve (new[] { 1, 64 }, 64);
		PlayerPrefs.SetFloat ("Amount7", 2);
		for (int i = 1; i <= 63; i++) PlayerPrefs.SetInt ("Item" + i, 2);
		PlayerPrefs.SetInt ("Stage", stage);
		PlayerPrefs.SetInt ("World", 7);
	}

	[Fact]
	public void TheLastStagesOpenWorldEightAndTheComplete ()
	{
		LateGame (57);
		Assert.Equal ("Map", Clear (1));
		Assert.Equal (8, PlayerPrefs.GetInt ("World"));
		LateGame (64);
		Assert.Equal ("Complete", Clear (64));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearAllStage"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ItemComplete"));
		Assert.Equal (64, PlayerPrefs.GetInt ("Stage"));
	}
}

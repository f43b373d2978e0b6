/*
 * Checks whole-game flow: the example session run by Program.Main, and the Map's stage choice
 * leading into a built stage and back to the Map.
 */
using KuromaruHost;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void ExampleSessionEndsOnTheMapWithStageOneCleared ()
	{
		Assert.Equal (0, Program.Main ());
		Assert.Equal ("Map", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("StartUp"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Stage"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Item1"));
	}

	[Fact]
	public void GoStageRecordsTheChoiceAndBuildsItsLevel ()
	{
		Game.Fresh ();
		PlayerPrefs.SetInt ("Stage", 10);
		PlayerPrefs.SetInt ("World", 2);
		Host.LoadLevel ("Map");
		Host.Frame ();
		// While mapanimation is true, GoStage(10) does nothing: no fade starts and
		// ChooseStageNumber stays empty.
		Game.Get<MapAnimation> ("MapManager").mapanimation = true;
		Game.Get<PushStage> ("MapManager").GoStage (10);
		Assert.False (FadeManager.Instance.SceneChange);
		Assert.Equal ("", PlayerPrefs.GetString ("ChooseStageNumber"));
		Game.Play (10);
		// Stage 10 is recorded as 2-2 and in csn, with Map as the scene to return to.
		Assert.Equal ("2-2", PlayerPrefs.GetString ("ChooseStageNumber"));
		Assert.Equal (10, PlayerPrefs.GetInt ("csn"));
		Assert.Equal ("Map", PlayerPrefs.GetString ("Lastscene"));
		Assert.Equal ("Stage", Application.loadedLevelName);
		Transform stage = GameObject.Find ("2-2(Clone)").transform;
		foreach (string part in new[] { "Charactor", "Player", "StartButton" })
			Assert.Same (stage, GameObject.Find (part).transform.root);
		Game.Get<ScenetoMap> ("Player").GotoMap ();
		Assert.True (Game.Run (() => Application.loadedLevelName == "Map" && !FadeManager.Instance.SceneChange));
	}
}

// Plays Unity's part for one session: from fresh prefs, the Title's start, the Tutorial, stage 1 chosen
// on the Map, started, a block dropped, くろまる at the goal, and back on the Map.
using System;
using UnityEngine;

namespace KuromaruHost
{
	public static class Program
	{
		static string shown = "";

		// Runs frames until the condition holds, printing each scene as it loads.
		static bool Run (Func<bool> condition)
		{
			return Host.FrameUntil (() => {
				if (Application.loadedLevelName != shown) Console.WriteLine ("Scene: " + (shown = Application.loadedLevelName));
				return condition ();
			});
		}

		public static int Main ()
		{
			Host.Echo = false;
			Host.Clear ();
			Scenes.Register ();
			Host.LoadLevel ("Title");
			Run (() => Time.time >= 0.1f);
			GameObject.Find ("StartButton").GetComponent<StartPush> ().GoGame ();
			Run (() => Application.loadedLevelName == "Map");
			Run (() => PlayerPrefs.GetInt ("SuddenLineNum") >= 1 && !GameObject.Find ("MapManager").GetComponent<MapAnimation> ().mapanimation);
			GameObject.Find ("MapManager").GetComponent<PushStage> ().GoStage (1);
			Run (() => GameObject.Find ("StartButton") != null);
			GameObject player = GameObject.FindWithTag ("Player");
			Host.Frame (10);
			AroundEnd start = GameObject.Find ("StartButton").GetComponent<AroundEnd> ();
			start.EnterStart ();
			start.ExitStart ();
			Run (() => player.GetComponent<GameMode> ().gamemode == GameMode.Gamemode.game);
			Camera main = Camera.main;
			Vector3 drop = Scenes.ScreenPoint (main, main.transform.position.x + 2, 3);
			Host.Mouse (drop.x, drop.y, true);
			player.GetComponent<TapJudge> ().CreateBlock (0);
			Host.Frame (3);
			Host.Mouse (drop.x, drop.y, false);
			Console.WriteLine ("Block dropped, stock left: " + player.GetComponent<stagedata> ().num[0]);
			bool home = Run (() => Application.loadedLevelName == "Map" && GameObject.Find ("Charactor") == null);
			Host.Frame (30);
			foreach (string key in new[] { "StartUp", "Stage", "World", "Item1" })
				Console.WriteLine (key + " " + PlayerPrefs.GetInt (key));
			return home ? 0 : 1;
		}
	}
}

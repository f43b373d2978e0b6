// The host's scene content, in place of the Unity scenes, prefabs and stage bundle that are not in the
// project: only the objects, names, tags and components the game's scripts look up. The example and the
// tests both load the game from here.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace KuromaruHost
{
	public static class Scenes
	{
		public const string BundleUrl = "https://bundles.example/s/StageBundle.unity3d";

		public static void Register ()
		{
			Host.Scene ("Title", Title);
			Host.Scene ("Tutorial", Tutorial);
			Host.Scene ("Map", Map);
			Host.Scene ("Stage", () => {
				Common ();
				Make ("UnityAdsManager", null, typeof (UnityAdsManager));
			});
			Host.Prefab ("Popup_error", () => Make ("Popup_error", null, typeof (Call_Reload)));
			Host.Prefab ("Hint_error", () => Make ("Hint_error", null));
			Host.Prefab ("popup_message", () => Make ("popup_message", null));
			Host.Prefab ("TutorialCharactor", () => Charactor (null, 0, 0.95f, 0));
			Host.Prefab ("Menu_HintPublish", () => {
				GameObject publish = Make ("Menu_HintPublish", null);
				GameObject pop = Make ("Menu_HintPop", publish.transform, typeof (HintPublishTrigger));
				Make ("PopupHintNumber", pop.transform, typeof (Image));
				return publish;
			});
			for (int i = 1; i <= 3; i++) {
				string name = "Popup_" + i;
				Host.Prefab (name, () => Make (name, null, typeof (Destroypopup)));
			}
			Host.Serve (BundleUrl, ("1-1", () => Level (1)));
		}

		public static GameObject Make (string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject (name);
			if (parent != null) go.transform.SetParent (parent);
			go.transform.localPosition = Vector3.zero;
			foreach (Type type in components) go.AddComponent (type);
			return go;
		}

		public static GameObject At (GameObject go, float x, float y)
		{
			go.transform.localPosition = new Vector3 (x, y, go.transform.localPosition.z);
			return go;
		}

		static GameObject Inactive (string name, Transform parent)
		{
			GameObject go = Make (name, parent);
			go.SetActive (false);
			return go;
		}

		public static GameObject Box (GameObject go, float width, float height, bool trigger)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (width, height);
			box.isTrigger = trigger;
			return go;
		}

		public static GameObject Tagged (GameObject go, string tag)
		{
			go.tag = tag;
			return go;
		}

		// A Player-tagged manager with a silent AudioSource for its SEManager.
		static GameObject Player (string name, Transform parent, params Type[] components)
		{
			GameObject go = Tagged (Make (name, parent, typeof (AudioSource), typeof (SEManager)), "Player");
			foreach (Type type in components) go.AddComponent (type);
			return go;
		}

		// The fade and the banner, kept across scenes; a scene's second copy removes itself.
		static void Common ()
		{
			Make ("AdMobManager", null, typeof (AdMobManager));
			Make ("FadeManager", null, typeof (FadeManager));
		}

		static GameObject UI ()
		{
			Common ();
			return Make ("GameUI", null, typeof (Canvas));
		}

		static void Title ()
		{
			GameObject ui = UI ();
			Tagged (Make ("GameMode", null, typeof (GameMode)), "Player").GetComponent<GameMode> ().gamemode = GameMode.Gamemode.title;
			Make ("PrefSet", null, typeof (PrefSet));
			Make ("StartTap", ui.transform, typeof (Image), typeof (AlphaFade));
			GameObject start = Make ("StartButton", ui.transform, typeof (Button), typeof (AudioSource), typeof (SEManager), typeof (StartPush));
			start.GetComponent<StartPush> ().menu = "Map";
			GameObject bundle = Tagged (Inactive ("BundleManager", null), "BundleManager");
			bundle.AddComponent<LoadBundle_Stage> ();
			GameObject back = Inactive ("DownloadBack", ui.transform);
			GameObject bar = Make ("LoadBar", Make ("LoadFrame", back.transform).transform, typeof (Image));
			bar.AddComponent<LoadLength> ().button = start;
			ActiveLoad load = Make ("ActiveLoad", null).AddComponent<ActiveLoad> ();
			load.bundlemanager = bundle;
			load.dlback = back;
		}

		static void Tutorial ()
		{
			UI ();
			Player ("Player", null, typeof (GameMode), typeof (stagedata), typeof (DebugGame)).GetComponent<stagedata> ().num = new[] { 3 };
			Tagged (Make ("BundleManager", null, typeof (LoadBundle_Stage)), "BundleManager");
			Make ("FirstTutorialStartUp", null, typeof (FirstTutorialStartUp));
			GameObject tutorial = Make ("Tutorial", null);
			Field (tutorial.transform, -2, 14);
			At (Box (Tagged (Make ("Goal", tutorial.transform), "Goal"), 1, 1, true), 4, 1);
			Charactor (tutorial.transform, 0, 0.95f, 0);
		}

		static void Map ()
		{
			GameObject ui = UI ();
			GameObject manager = Player ("MapManager", null, typeof (MapAnimation), typeof (LastWorldManager), typeof (PushStage), typeof (ChangeScene), typeof (ResetHintnumber));
			GameObject nomove = Make ("NomoveCanvas", ui.transform);
			manager.AddComponent<PopupManager> ().popup_back = Inactive ("Popup_Back", nomove.transform);
			GameObject scroll = Make ("ScrollView", ui.transform, typeof (ScrollRect));
			ContentManager previous = null;
			for (int w = 1; w <= 8; w++) {
				GameObject world = At (new GameObject ("World" + w, typeof (RectTransform)), (w - 1) * 1299, 0);
				world.transform.SetParent (scroll.transform);
				ContentManager content = world.AddComponent<ContentManager> ();
				content.World_num = w;
				if (previous != null) {
					content.pre_world = previous.GetComponent<RectTransform> ();
					previous.next_world = world.GetComponent<RectTransform> ();
				}
				previous = content;
				Line_Mask line = Line (world.transform, "WorldLine").AddComponent<Line_Mask> ();
				line.World = w;
				line.Equally = 7;
				if (w > 1) {
					GameObject middle = Tagged (StageLine (world.transform, "MiddleLine"), "WorldUIMiddleLine");
					Line_Mask mask = middle.AddComponent<Line_Mask> ();
					mask.World = w - 1;
					mask.middle = true;
					middle.AddComponent<MiddleLineSave> ();
				}
				for (int s = 1; s <= 8; s++) {
					StageLine (world.transform, "StageselectLine" + s);
					GameObject stage = Make ("Stage" + ((w - 1) * 8 + s), world.transform, typeof (Image));
					stage.AddComponent<StageSudden> ().Stagenum = (w - 1) * 8 + s;
					ClearMark mark = Make ("ClearMark", stage.transform, typeof (Image)).AddComponent<ClearMark> ();
					mark.n_clear = new Sprite { name = "n_clear" };
					mark.p_clear = new Sprite { name = "p_clear" };
				}
			}
			scroll.AddComponent<ScrollViewManager> ();
		}

		static GameObject Line (Transform parent, string name)
		{
			GameObject line = Make (name, parent, typeof (Image));
			line.GetComponent<Image> ().fillAmount = 0;
			return line;
		}

		// A line that grows to its full length as a stage (or a world) opens.
		static GameObject StageLine (Transform parent, string name)
		{
			GameObject line = Line (parent, name);
			line.AddComponent<Stageselectlinemanager> ().max_len = 1;
			return line;
		}

		public static GameObject Field (Transform parent, float from, float to)
		{
			return At (Box (Tagged (Make ("Field", parent), "Field"), to - from, 1, false), (from + to) / 2, 0);
		}

		// くろまる with its judges as the scripts name them; facing right, 0.9 units wide. Stage 0 is the tutorial's.
		public static GameObject Charactor (Transform parent, float x, float y, int stage)
		{
			bool tutorial = stage == 0;
			GameObject c = At (Tagged (Make ("Charactor", parent), "Charactor"), x, y);
			Box (c, 0.9f, 0.9f, false);
			c.AddComponent<Rigidbody2D> ();
			Animator animator = c.AddComponent<Animator> ();
			c.AddComponent<AudioSource> ();
			c.AddComponent<SEManager> ();
			c.AddComponent<CharaStepSE> ().stepse = new AudioClip { name = "StepSE" };
			// くろまる's clips: each step of the walk, the jump of the goal's clip.
			Host.Clip (animator, null, 0.5f, "ShotStepSE");
			Host.Clip (animator, "goal", 0.4f, "goaljump");
			Move move = c.AddComponent<Move> ();
			move.vec = 1;
			move.tutorial = tutorial;
			c.AddComponent<Jump> ().tutorial = tutorial;
			DeathJudge death = c.AddComponent<DeathJudge> ();
			death.tutorial = tutorial;
			death.deathse = new AudioClip { name = "DeathSE" };
			c.AddComponent<RigidPause> ();
			c.AddComponent<EnemyJudge> ();
			if (tutorial) {
				LoopPosition loop = c.AddComponent<LoopPosition> ();
				loop.startpos = new Vector2 (x, y);
				loop.endpos = new Vector2 (x + 10, y);
				loop.loop = true;
			}
			Judge (c, "GroundJudge", 0, -0.5f, 0.6f, 0.1f).AddComponent<GroundJudge> ();
			GameObject front = Judge (c, "BlockJudge(FrontJump)", 0.55f, 0, 0.2f, 0.4f);
			Judge (front, "BlockJudge3(JumpCancel)", 0, 1, 0.2f, 0.4f).AddComponent<JumpJudge3> ();
			front.AddComponent<JumpJudge> ();
			Judge (c, "BlockJudge2(GroundFront)", 0.55f, -0.6f, 0.2f, 0.2f).AddComponent<JumpJudge2> ();
			Judge (c, "ReturnJudge", 0.5f, 0, 0.1f, 0.4f).AddComponent<ReturnJudge> ();
			GameObject back = Make ("BlockJudge5(BackBlock)", c.transform, typeof (BackJudge));
			Judge (back, "BackJudgea", -0.55f, 0, 0.2f, 0.4f).AddComponent<BackJudgea> ();
			Judge (back, "BackJudgeb", -0.55f, 1, 0.2f, 0.4f).AddComponent<BackJudgeb> ();
			GameObject judge = Judge (c, "ObjectJudge", 0, 0, 0.8f, 0.8f);
			if (!tutorial) judge.AddComponent<GetItem> ();
			GoalJudge goal = judge.AddComponent<GoalJudge> ();
			goal.stagenumber = stage;
			goal.goalse = new AudioClip { name = "GoalSE" };
			Make (tutorial ? "TutorialCharaCenter" : "CharaCenter", c.transform);
			return c;
		}

		static GameObject Judge (GameObject parent, string name, float x, float y, float width, float height)
		{
			return At (Box (Make (name, parent.transform), width, height, true), x, y);
		}

		// A stock block: carried, released, falling and resting through its own scripts.
		public static GameObject Block ()
		{
			GameObject block = Tagged (Make ("Block", null, typeof (SpriteRenderer)), "Block");
			block.GetComponent<SpriteRenderer> ().sprite = new Sprite { name = "block" };
			Box (block, 1, 1, false);
			block.AddComponent<Rigidbody2D> ().isKinematic = true;
			block.AddComponent<CarryBlock> ();
			block.AddComponent<Gravity> ();
			block.AddComponent<DeleteBlock> ().cancel = new Sprite { name = "block_cancel" };
			block.AddComponent<RigidPause> ();
			At (Box (Make ("UnderblockJudge", block.transform, typeof (Underblockjudge)), 0.5f, 0.1f, true), 0, -0.5f);
			At (Box (Make ("BlockOtherObjJudge", block.transform, typeof (BlockOtherObjJudge)), 0.5f, 0.1f, true), 0, -0.5f);
			return block;
		}

		// A stage of the bundle (1-1 in the example): a field, くろまる, the goal, two hint blocks, the stock,
		// cameras and the stage UI.
		public static GameObject Level (int stage)
		{
			GameObject root = Make ((stage - 1) / 8 + 1 + "-" + ((stage - 1) % 8 + 1), null);
			GameObject block = Host.Asset (Block);
			GameObject player = Player ("Player", root.transform, typeof (GameMode), typeof (TapJudge), typeof (stagedata), typeof (Reset), typeof (DebugGame), typeof (ScenetoMap));
			player.GetComponent<TapJudge> ().Block0 = new[] { block };
			player.GetComponent<stagedata> ().num = new[] { 2 };
			GameObject main = At (Tagged (Make ("MainCamera", root.transform, typeof (Camera), typeof (StoryCameraPos)), "MainCamera"), 0, 2);
			main.GetComponent<Camera> ().orthographicSize = 3;
			main.GetComponent<StoryCameraPos> ().startpoint = -100;
			main.GetComponent<StoryCameraPos> ().endpoint = 100;
			Camera move = At (Make ("MoveCamera", root.transform, typeof (Camera), typeof (SwipeControll)), 0, 2).GetComponent<Camera> ();
			move.orthographicSize = 3;
			move.depth = -3;
			GameObject around = At (Make ("AroundCamera", root.transform, typeof (Camera), typeof (Resolution_CameraFix)), 3, 2);
			around.GetComponent<Camera> ().orthographicSize = 1.5f;
			around.AddComponent<MoveAroundCamera> ().movetime = 1;
			around.AddComponent<SwipeControll> ();
			Field (root.transform, -3, 12);
			At (Box (Tagged (Make ("Goal", root.transform), "Goal"), 1, 1, true), 8, 1);
			Charactor (root.transform, 0, 0.95f, stage);
			GameObject hint = Tagged (Make ("Hint", root.transform), "Hint");
			for (int i = 0; i < 2; i++) At (Make ("HintBlock" + i, hint.transform, typeof (SpriteRenderer), typeof (HintBlockScript)), 3 + i, 1);
			GameObject pre = Make ("PreGameObj", root.transform);
			GameObject ui = Make ("GameUI", root.transform, typeof (Canvas));
			Make ("item_current", ui.transform, typeof (Image));
			Make ("item_max", ui.transform, typeof (Image));
			Make ("BlockButton0", ui.transform, typeof (Image), typeof (UI_BlockCount));
			GameObject switches = Make ("HintSwitchManager", ui.transform);
			Make ("Hint_Switch", switches.transform, typeof (Image), typeof (HintSwitch));
			Make ("Hint_display", switches.transform);
			GameObject menu = Inactive ("MenuUI", ui.transform);
			MenuManager menuManager = menu.AddComponent<MenuManager> ();
			menuManager.PreGameObj = pre;
			menuManager.AroundCamera = around;
			player.AddComponent<Pause> ().MenuUI = menu;
			GameObject start = Make ("StartButton", Make ("StartCanvas", ui.transform, typeof (DeleteObj)).transform);
			start.AddComponent<AroundEnd> ().MenuUI = menu;
			return root;
		}

		// The screen point over a world point, as seen through the camera.
		public static Vector3 ScreenPoint (Camera camera, float x, float y)
		{
			float h = Screen.height * camera.rect.height, w = Screen.width * camera.rect.width;
			Vector3 c = camera.transform.position;
			return new Vector3 ((x - c.x) / (camera.orthographicSize * w / h) * w / 2 + w / 2, (y - c.y) / camera.orthographicSize * h / 2 + h / 2, 0);
		}
	}
}

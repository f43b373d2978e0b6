// The host's scene content, in place of the Unity scenes, prefabs and stage bundle that are not in the
// project: only the objects, names, tags and components the game's scripts look up. The example and the
// tests both load the game from here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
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
			// Only the stage scene adds the Unity Ads manager on top of the common objects.
			Host.Scene ("Stage", () => {
				Common ();
				Make ("UnityAdsManager", null, typeof (UnityAdsManager));
			});
			Host.Prefab ("Popup_error", () => Make ("Popup_error", null, typeof (Call_Reload)));
			Host.Prefab ("Hint_error", () => Make ("Hint_error", null));
			Host.Prefab ("popup_message", () => Make ("popup_message", null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback)));
			Host.Prefab ("TutorialCharactor", () => Charactor (null, 0, 0.95f, 0));
			Host.Prefab ("Menu_HintPublish", () => {
				GameObject publish = Make ("Menu_HintPublish", null);
				GameObject pop = Make ("Menu_HintPop", publish.transform, typeof (HintPublishTrigger));
				Make ("PopupHintNumber", pop.transform, typeof (Image));
				return publish;
			});
			for (int i = 1; i <= 3; i++) {
				// Declared inside the loop, so each prefab's lambda keeps its own name, Popup_1 to
				// Popup_3.
				string name = "Popup_" + i;
				Host.Prefab (name, () => Make (name, null, typeof (Destroypopup)));
			}
			// The scenes whose content comes from the stage bundle hold only the fade and the banner.
			foreach (string scene in new[] { "Story1", "Story2", "Story3", "Story4", "Story5", "Story7", "StorySelect", "Message", "Credit", "Complete" })
				Host.Scene (scene, Common);
			// The loader has no Story6Bundle: Story6's content sits in its scene.
			Host.Scene ("Story6", () => {
				Common ();
				Story (6);
			});
			List<(string, Func<GameObject>)> assets = new List<(string, Func<GameObject>)> ();
			for (int i = 1; i <= 64; i++) {
				// A copy per pass: the loop's i is one variable for the whole loop, so lambdas
				// that captured it directly would all build stage 65 once the loop has ended.
				int stage = i;
				assets.Add ((StageName (stage), () => Level (stage)));
				// The stages as Resources prefabs, for the older StageManager.
				Host.Prefab (StageName (stage), () => Level (stage));
			}
			foreach (int story in new[] { 1, 2, 3, 4, 5, 7 }) assets.Add (("Story" + story + "Bundle", () => Story (story)));
			assets.Add (("StorySelectBundle", StorySelect));
			assets.Add (("MessageBundle", Message));
			assets.Add (("CreditBundle", Credit));
			assets.Add (("CompleteBundle", () => {
				GameObject complete = Make ("Complete", null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback));
				Music (complete.transform, "bgm_complete");
				return complete;
			}));
			Host.Serve (BundleUrl, assets.ToArray ());
			// The older loader (CreateBundleFile) asks the same server over http.
			Host.Serve ("http://bundles.example/s/StageBundle.unity3d", assets.ToArray ());
			// The developer's caching loader (CachingLoadStage): its test bundle, then stage 1-1 from the cache.
			Host.Serve ("http://bundles.example/s/test.unity3d");
			// The item's name is StageName (1) plus the extension, and it builds that same stage.
			Host.Serve ("file://" + Application.temporaryCachePath + "/1-1.unity3d", ("1-1.unity3d", () => Level (1)));
			// FadeSample's scene.
			Host.Scene ("Scene1", Common);
		}

		/// <summary>
		/// Eight stages a world, counted from 1: stage 1 is "1-1", stage 9 is "2-1" and stage 64 is
		/// "8-8". The first sum is done on ints before the string joins it. Without the inner
		/// parentheses, the second part would append its remainder and then a separate 1.
		/// </summary>
		public static string StageName (int stage) { return (stage - 1) / 8 + 1 + "-" + ((stage - 1) % 8 + 1); }

		public static GameObject Make (string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject (name);
			if (parent != null) go.transform.SetParent (parent);
			// Set after parenting: SetParent keeps the world position, so the local position has
			// to be zeroed afterwards for the child to sit on its parent.
			go.transform.localPosition = Vector3.zero;
			// Added in the order given. On an active object each component wakes as it is added,
			// so it sees the components before it but not those after.
			foreach (Type type in components) go.AddComponent (type);
			return go;
		}

		public static GameObject At (GameObject go, float x, float y)
		{
			// Only x and y change; z is kept.
			go.transform.localPosition = new Vector3 (x, y, go.transform.localPosition.z);
			return go;
		}

		static GameObject Inactive (string name, Transform parent)
		{
			GameObject go = Make (name, parent);
			// Deactivated before any component is added, so components added later do not wake
			// until the object is activated.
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
			// The AudioSource is added before SEManager, so it is already there when SEManager
			// wakes; the extra components come after both.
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

		// The scene's music: a BGM AudioSource that BGMPlay starts.
		static GameObject Music (Transform parent, string clip)
		{
			GameObject bgm = Make ("BGM", parent, typeof (AudioSource));
			bgm.GetComponent<AudioSource> ().clip = new AudioClip { name = clip };
			Make ("BGMPlay", parent, typeof (BGMPlay)).GetComponent<BGMPlay> ().BGM = bgm;
			return bgm;
		}

		// A camera that Resolution_CameraFix fits to the screen: its size here is for a 360x640 screen over 3.155,
		// the fix's factor there.
		static GameObject FitCamera (string name, Transform parent, float x, float y, float size, params Type[] scripts)
		{
			GameObject go = At (Make (name, parent, typeof (Camera), typeof (Resolution_CameraFix)), x, y);
			go.GetComponent<Camera> ().orthographicSize = size;
			foreach (Type type in scripts) go.AddComponent (type);
			return go;
		}

		static GameObject MainCamera (Transform parent, float x, float y, params Type[] scripts)
		{
			return Tagged (FitCamera ("MainCamera", parent, x, y, 0.95f, scripts), "MainCamera");
		}

		// The background's tiles, which BackGroundSelect paints with the world's picture (or the title's, or the story's).
		static BackGroundSelect Background (Transform parent, bool move)
		{
			GameObject bg = Make ("BackGround", parent, typeof (BackGroundSelect));
			// The tiles sit at x -10.24, 0 and 10.24: one at the centre and one on each side.
			for (int i = 0; i < 3; i++) At (Make ("Tile" + i, bg.transform, typeof (SpriteRenderer)), (i - 1) * 10.24f, 0);
			if (move) bg.AddComponent<BackGroundMove> ();
			return bg.GetComponent<BackGroundSelect> ();
		}

		// The pause menu's and the message's moving background, sized to the AroundCamera's view.
		static void BackOfBack (Transform parent)
		{
			GameObject back = Make ("BackOfBack", parent, typeof (BackOfBackMove), typeof (BackOfBackSelect), typeof (BackOfBackSize));
			Make ("Tile", Make ("Row", back.transform).transform, typeof (SpriteRenderer));
		}

		// A UI image placed for a 360x640 screen; Resolution_UIFix moves it for the screen's height.
		static GameObject UIImage (string name, Transform parent, float y, params Type[] scripts)
		{
			GameObject go = new GameObject (name, typeof (RectTransform), typeof (Image), typeof (Resolution_UIFix));
			go.transform.SetParent (parent);
			go.transform.localPosition = new Vector3 (0, y, 0);
			foreach (Type type in scripts) go.AddComponent (type);
			return go;
		}

		// The share canvas (Social, closed by CanvasActive).
		static void Share (Transform parent)
		{
			Make ("ShareCanvas", parent, typeof (Canvas), typeof (Social), typeof (CanvasActive));
		}

		static void Title ()
		{
			GameObject ui = UI ();
			Tagged (Make ("GameMode", null, typeof (GameMode)), "Player").GetComponent<GameMode> ().gamemode = GameMode.Gamemode.title;
			Make ("PrefSet", null, typeof (PrefSet));
			MainCamera (null, 0, 0);
			Music (null, "bgm_title");
			Background (null, false).title = true;
			SpeakerChange speaker = Make ("Speaker", ui.transform, typeof (Image), typeof (SpeakerChange)).GetComponent<SpeakerChange> ();
			speaker.on = new Sprite { name = "speaker_on" };
			speaker.off = new Sprite { name = "speaker_off" };
			Make ("ResetButton", ui.transform, typeof (Button), typeof (PrefReset));
			Share (null);
			Make ("StartTap", ui.transform, typeof (Image), typeof (AlphaFade));
			GameObject start = Make ("StartButton", ui.transform, typeof (Button), typeof (AudioSource), typeof (SEManager), typeof (StartPush));
			start.GetComponent<StartPush> ().menu = "Map";
			// Inactive, so the LoadBundle_Stage added below does not wake until the object is
			// activated; ActiveLoad is given the reference.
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
			GameObject ui = UI ();
			Player ("Player", null, typeof (GameMode), typeof (stagedata), typeof (DebugGame)).GetComponent<stagedata> ().num = new[] { 3 };
			Tagged (Make ("BundleManager", null, typeof (LoadBundle_Stage)), "BundleManager");
			Make ("FirstTutorialStartUp", null, typeof (FirstTutorialStartUp));
			GameObject tutorial = Make ("Tutorial", null);
			// Two fields with a pit between x 5 and 7. The fall-out zone, 40 wide at x 4, lies
			// under both.
			Field (tutorial.transform, -2, 5);
			Field (tutorial.transform, 7, 14);
			At (Box (Make ("Fieldout", tutorial.transform, typeof (Fieldout)), 40, 1, true), 4, -4);
			At (Box (Tagged (Make ("Goal", tutorial.transform), "Goal"), 1, 1, true), 11, 1);
			GameObject chara = Charactor (tutorial.transform, 0, 0.95f, 0);
			GameObject main = MainCamera (null, 5, 2);
			FitCamera ("AroundCamera", null, 5, 2, 1.5f);
			// An inset in the upper right, covering 0.6 to 0.9 of the screen each way. mainsize
			// 1.5 matches the AroundCamera's size.
			Resolution_TutorialCameraFix pip = Make ("TutorialCamera", null, typeof (Camera)).AddComponent<Resolution_TutorialCameraFix> ();
			pip.GetComponent<Camera> ().rect = new Rect (0.6f, 0.6f, 0.3f, 0.3f);
			pip.mainsize = 1.5f;
			Music (null, "bgm_tutorial");
			BackGroundSelect bg = Background (null, false);
			CharaPosreset reset = chara.AddComponent<CharaPosreset> ();
			reset.BackGround = bg.gameObject;
			reset.MainCamera = main;
			Tagged (Make ("OldHint", ui.transform, typeof (Image), typeof (FlashUIObj)), "TutorialUI");
			GameObject flag = Inactive ("Flag", ui.transform);
			flag.AddComponent<Image> ();
			// Each start of a life rebuilds the switch and its shutter.
			Trap (tutorial.transform, "TutorialShutter", 8, 9.5f);
			TutorialTrigger (tutorial.transform, "ShutterReset", 0, null).AddComponent<TutorialShutterCreate> ().TutorialShutter = Host.Asset (() => Trap (null, "TutorialShutter", 8, 9.5f));
			// The demo block is made over the pit and put down into it once くろまる has fallen in: the next life
			// jumps onto it across the pit.
			CreateTutorialBlock create = TutorialTrigger (tutorial.transform, "CreateBlock", 1, "hint_block").AddComponent<CreateTutorialBlock> ();
			create.tutorialblock = Host.Asset (() => Tagged (Box (Make ("TutorialBlock", null, typeof (AutoMoveBlock)), 1, 1, false), "Block"));
			create.pos = new Vector2 (6.5f, 4);
			create.move = new Vector2 (0, 2);
			// blocknumber 1 ties this block to MoveBlock's moveblocknumber 1 below, so the two
			// must be changed together.
			create.countdown = 30;
			create.blocknumber = 1;
			TutorialTrigger (tutorial.transform, "Flagger", 2.4f, null).AddComponent<ActiveTutorialFlag> ().flag = flag;
			TutorialTrigger (tutorial.transform, "MoveBlock", 6, "hint_fall").AddComponent<MoveTutorialBlock> ().moveblocknumber = 1;
		}

		// A trigger of the tutorial; with a hint, it shows it (TutorialManager: the earlier hints go, the new one
		// fades in on GameUI) and goes once くろまる has passed.
		static GameObject TutorialTrigger (Transform parent, string name, float x, string hint)
		{
			GameObject trigger = Zone (parent, name, x);
			if (hint == null) return trigger;
			TutorialManager manager = trigger.AddComponent<TutorialManager> ();
			manager.TutorialObj_out = true;
			manager.TutorialObj_in = new[] { Host.Asset (() => Tagged (At (Make (hint, null, typeof (Image), typeof (TutorialUIDelay)), 0, 100), "TutorialUI")) };
			manager.TutorialObj_in[0].GetComponent<TutorialUIDelay> ().countdown = 5;
			return trigger;
		}

		// A switch and the shutter across the way that it opens.
		static GameObject Trap (Transform parent, string name, float x, float shutterx)
		{
			GameObject trap = Make (name, parent);
			// A trigger 0.4 high at y 0.7, so its lower edge (0.7 - 0.2) rests on the field's top
			// at 0.5.
			At (Box (Make ("Switch", trap.transform, typeof (SpriteRenderer), typeof (ButtonPush)), 1, 0.4f, true), x, 0.7f);
			GameObject shutter = At (Make ("Shutter", trap.transform, typeof (ShutterMove)), shutterx, 1);
			shutter.GetComponent<ShutterMove> ().length = 2;
			shutter.GetComponent<ShutterMove> ().vec = new Vector2 (0, 1);
			// Shutter1 sits at local y 0 and Shutter2 at 1, so with the shutter at y 1 they fill y
			// 1 and 2. The length of 2 set above matches these two blocks.
			for (int i = 1; i <= 2; i++) At (Box (Tagged (Make ("Shutter" + i, shutter.transform), "Block"), 1, 1, false), 0, i - 1);
			return trap;
		}

		static void Map ()
		{
			GameObject ui = UI ();
			GameObject manager = Player ("MapManager", null, typeof (MapAnimation), typeof (LastWorldManager), typeof (PushStage), typeof (ChangeScene), typeof (ResetHintnumber));
			MainCamera (null, 0, 0);
			Music (null, "bgm_map");
			Share (null);
			Make ("ReviewButton", ui.transform, typeof (Button), typeof (Open_ReviewPage));
			GameObject nomove = Make ("NomoveCanvas", ui.transform);
			manager.AddComponent<PopupManager> ().popup_back = Inactive ("Popup_Back", nomove.transform);
			GameObject scroll = Make ("ScrollView", ui.transform, typeof (ScrollRect));
			ContentManager previous = null;
			for (int w = 1; w <= 8; w++) {
				// The worlds are 1299 apart: World1 is at 0 and World8 at 7 * 1299 = 9093.
				GameObject world = At (new GameObject ("World" + w, typeof (RectTransform)), (w - 1) * 1299, 0);
				world.transform.SetParent (scroll.transform);
				ContentManager content = world.AddComponent<ContentManager> ();
				content.World_num = w;
				// Only World1 becomes the ScrollRect's content. The other worlds are chained both
				// ways through pre_world and next_world, and previous moves on only after each
				// link is made.
				if (previous == null) {
					scroll.GetComponent<ScrollRect> ().content = world.GetComponent<RectTransform> ();
				} else {
					content.pre_world = previous.GetComponent<RectTransform> ();
					previous.next_world = world.GetComponent<RectTransform> ();
				}
				previous = content;
				Line_Mask line = Line (world.transform, "WorldLine").AddComponent<Line_Mask> ();
				line.World = w;
				line.Equally = 7;
				// Each world after the first gets the line from the world before it, masked by
				// that world's number.
				if (w > 1) {
					GameObject middle = Tagged (StageLine (world.transform, "MiddleLine"), "WorldUIMiddleLine");
					Line_Mask mask = middle.AddComponent<Line_Mask> ();
					mask.World = w - 1;
					mask.middle = true;
					middle.AddComponent<MiddleLineSave> ();
				}
				for (int s = 1; s <= 8; s++) {
					StageLine (world.transform, "StageselectLine" + s);
					// Numbered across worlds, so world 2's third stage is 11, which StageName
					// gives as "2-3".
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
			// Centred between its ends: a field from -3 to 12 gives a box 15 wide at x 4.5.
			return At (Box (Tagged (Make ("Field", parent), "Field"), to - from, 1, false), (from + to) / 2, 0);
		}

		// くろまる with its judges as the scripts name them; facing right, 0.9 units wide. Stage 0 is the tutorial's.
		public static GameObject Charactor (Transform parent, float x, float y, int stage)
		{
			bool tutorial = stage == 0;
			// At y 0.95 the 0.9 high box stands on a field. A field is 1 high at y 0, so its top
			// is at 0.5, and 0.95 - 0.45 = 0.5.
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
				loop.endpos = new Vector2 (x + 13, y);
				loop.loop = true;
			}
			// The judges are children, so their positions are relative to くろまる, whose half-size is
			// 0.45. The ground judge at -0.5 spans -0.55 to -0.45, just under its feet. The front
			// judges at 0.55, 0.2 wide, span 0.45 to 0.65, just ahead of it.
			Judge (c, "GroundJudge", 0, -0.5f, 0.6f, 0.1f).AddComponent<GroundJudge> ();
			GameObject front = Judge (c, "BlockJudge(FrontJump)", 0.55f, 0, 0.2f, 0.4f);
			// A child of the front judge, so it sits at (0.55, 1) from くろまる, one block up in
			// front.
			Judge (front, "BlockJudge3(JumpCancel)", 0, 1, 0.2f, 0.4f).AddComponent<JumpJudge3> ();
			front.AddComponent<JumpJudge> ();
			Judge (c, "BlockJudge2(GroundFront)", 0.55f, -0.6f, 0.2f, 0.2f).AddComponent<JumpJudge2> ();
			Judge (c, "ReturnJudge", 0.5f, 0, 0.1f, 0.4f).AddComponent<ReturnJudge> ();
			GameObject back = Make ("BlockJudge5(BackBlock)", c.transform, typeof (BackJudge));
			// These mirror the front judges behind くろまる, at the same heights of 0 and 1.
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
			// Kinematic, so the physics engine does not pull the block down; its fall is left to
			// Gravity.
			block.AddComponent<Rigidbody2D> ().isKinematic = true;
			block.AddComponent<CarryBlock> ();
			block.AddComponent<Gravity> ();
			block.AddComponent<DeleteBlock> ().cancel = new Sprite { name = "block_cancel" };
			block.AddComponent<RigidPause> ();
			// Both judges straddle the block's lower edge: 0.1 high at -0.5, they span -0.55 to
			// -0.45.
			At (Box (Make ("UnderblockJudge", block.transform, typeof (Underblockjudge)), 0.5f, 0.1f, true), 0, -0.5f);
			At (Box (Make ("BlockOtherObjJudge", block.transform, typeof (BlockOtherObjJudge)), 0.5f, 0.1f, true), 0, -0.5f);
			return block;
		}

		// A block two high, held by its upper half: carried half a unit below the grid point under the finger.
		static GameObject TallBlock ()
		{
			GameObject block = Block ();
			block.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 2);
			block.GetComponent<CarryBlock> ().downoffset = true;
			// At sets rather than adds, so both judges move from y -0.5 to -1. That is the lower
			// edge of the 2 high box, which is centred on the block.
			foreach (Transform judge in block.transform) At (judge.gameObject, 0, -1);
			return block;
		}

		// A stage of the bundle: a field with the fall-out zone (Fieldout) below it, くろまる, the goal, an item
		// one block up on くろまる's way (reached from a block put as a step), two hint blocks, the stock of two
		// blocks (stage 5: and a tall block), cameras and the stage UI. In world 1, stage 2 holds a spring,
		// stage 3 a switch that opens the shutter across the way, and stage 4 an enemy that walks to the wall,
		// turns and comes at くろまる unless a block at x 9 turns it.
		public static GameObject Level (int stage)
		{
			GameObject root = Make (StageName (stage), null);
			GameObject block = Host.Asset (Block);
			GameObject player = Player ("Player", root.transform, typeof (GameMode), typeof (TapJudge), typeof (stagedata), typeof (Reset), typeof (DebugGame), typeof (ScenetoMap));
			// Block0 and num run in step. Index 0 is the stock block with a num of 2; on stage 5,
			// index 1 is the tall block with a num of 1.
			player.GetComponent<TapJudge> ().Block0 = stage == 5 ? new[] { block, Host.Asset (TallBlock) } : new[] { block };
			player.GetComponent<stagedata> ().num = stage == 5 ? new[] { 2, 1 } : new[] { 2 };
			GameObject main = MainCamera (root.transform, 0, 2, typeof (StoryCameraPos));
			// Far wider than the stage's field, which spans -3 to 12.
			main.GetComponent<StoryCameraPos> ().startpoint = -100;
			main.GetComponent<StoryCameraPos> ().endpoint = 100;
			// Depth -3 draws this camera before the cameras at the default depth of 0, so those
			// draw over it.
			FitCamera ("MoveCamera", root.transform, 0, 2, 0.95f, typeof (SwipeControll)).GetComponent<Camera> ().depth = -3;
			GameObject around = FitCamera ("AroundCamera", root.transform, 3, 2, 1.5f, typeof (MoveAroundCamera), typeof (SwipeControll), typeof (PinchControll));
			around.GetComponent<MoveAroundCamera> ().movetime = 1;
			Music (root.transform, "bgm_stage");
			Background (root.transform, true);
			Make ("BGOver", root.transform, typeof (SpriteRenderer), typeof (BGOverSelect));
			Share (root.transform);
			Field (root.transform, -3, 12);
			At (Box (Tagged (Make ("Goal", root.transform), "Goal"), 1, 1, true), 8, 1);
			At (Box (Make ("Fieldout", root.transform, typeof (Fieldout)), 40, 1, true), 4, -6);
			// One block above the hint block at (3, 1), so a block put there serves as the step up
			// to it.
			At (Box (Tagged (Make ("Bottle", root.transform, typeof (Rotate_item)), "Item"), 1, 1, true), 3, 2);
			if (stage == 2) Spring (root.transform, 5);
			if (stage == 3) Trap (root.transform, "Trap", 4, 6);
			if (stage == 4) {
				// Placed at the same height as くろまる, so it stands on the field.
				GameObject enemy = At (Box (Tagged (Make ("Enemy", root.transform, typeof (Animator), typeof (Enemy0_Move), typeof (Enemy_Stopanimation)), "Enemy"), 1, 1, false), 10, 0.95f);
				enemy.AddComponent<Rigidbody2D> ();
				enemy.GetComponent<Enemy0_Move> ().vec = 1;
				Judge (enemy, "EnemyGroundJudge", 0, -0.5f, 0.6f, 0.1f).AddComponent<GroundJudge> ();
				Judge (enemy, "E_ReturnJudge", 0.55f, 0, 0.1f, 0.4f).AddComponent<Enemy0_Return> ();
				At (Box (Tagged (Make ("Wall", root.transform), "Block"), 1, 1, false), 12, 1);
			}
			Charactor (root.transform, 0, 0.95f, stage);
			GameObject hint = Tagged (Make ("Hint", root.transform), "Hint");
			for (int i = 0; i < 2; i++) At (Make ("HintBlock" + i, hint.transform, typeof (SpriteRenderer), typeof (HintBlockScript)), 3 + i, 1);
			GameObject pre = Make ("PreGameObj", root.transform);
			GameObject ui = Make ("GameUI", root.transform, typeof (Canvas), typeof (UIinteractable));
			ui.GetComponent<UIinteractable> ().button = true;
			// The pause and hi-speed buttons, locked by UIinteractable during a fade (layer 4).
			GameObject pause = UIImage ("PauseButton", ui.transform, 90, typeof (Button), typeof (Pause_color));
			pause.layer = 4;
			pause.GetComponent<Pause_color> ().pause_on = new Sprite { name = "pause_on" };
			pause.GetComponent<Pause_color> ().pause_off = new Sprite { name = "pause_off" };
			GameObject hispeed = UIImage ("HispeedButton", ui.transform, 90, typeof (Button), typeof (Hispeed_Color));
			hispeed.layer = 4;
			hispeed.GetComponent<Hispeed_Color> ().hi_on = new Sprite { name = "hispeed_on" };
			hispeed.GetComponent<Hispeed_Color> ().hi_off = new Sprite { name = "hispeed_off" };
			// The four arrows of the swipe view, flashing while paused where the view can still go.
			GameObject vectors = Make ("Vectors", ui.transform, typeof (Flash_vector));
			// One arrow for each value of the enum, so a new value gets its own arrow.
			foreach (VectorActive.Vectoractive v in Enum.GetValues (typeof (VectorActive.Vectoractive)))
				Make ("Vector_" + v, vectors.transform, typeof (Image), typeof (VectorActive)).GetComponent<VectorActive> ().vectoractive = v;
			Make ("item_current", ui.transform, typeof (Image));
			Make ("item_max", ui.transform, typeof (Image));
			Make ("BlockButton0", ui.transform, typeof (Image), typeof (UI_BlockCount));
			// blocknumber 1 is the tall block's index in Block0 and num. Only stage 5 has this
			// second button.
			if (stage == 5) Make ("BlockButton1", ui.transform, typeof (Image), typeof (UI_BlockCount)).GetComponent<UI_BlockCount> ().blocknumber = 1;
			GameObject switches = Make ("HintSwitchManager", ui.transform);
			Make ("Hint_Switch", switches.transform, typeof (Image), typeof (HintSwitch));
			Make ("Hint_display", switches.transform);
			// Built inactive; both Pause and AroundEnd are handed this object.
			GameObject menu = Inactive ("MenuUI", ui.transform);
			MenuManager menuManager = menu.AddComponent<MenuManager> ();
			menuManager.PreGameObj = pre;
			menuManager.AroundCamera = around;
			Make ("MaxHint", menu.transform, typeof (Image), typeof (MaxHintUI));
			Make ("CurrentHint", menu.transform, typeof (Image), typeof (CurrentHintUI));
			BackOfBack (menu.transform);
			player.AddComponent<Pause> ().MenuUI = menu;
			GameObject canvas = Make ("StartCanvas", ui.transform, typeof (DeleteObj), typeof (UIinteractable));
			GameObject start = Make ("StartButton", canvas.transform, typeof (EventTrigger));
			// On layer 4, like the pause and hi-speed buttons.
			start.layer = 4;
			start.AddComponent<AroundEnd> ().MenuUI = menu;
			Make ("StageTitle", canvas.transform, typeof (Image), typeof (FadeinUIObj));
			Make ("TapStart", canvas.transform, typeof (Image), typeof (FlashUIObj));
			return root;
		}

		// A spring block: landing on it starts its shrink clip, whose event launches くろまる.
		static void Spring (Transform parent, float x)
		{
			// Kinematic like the stock block. Its top trigger, SpringJudge, sits at 0.55, just
			// over the box's top at 0.5.
			GameObject spring = At (Box (Tagged (Make ("Spring", parent, typeof (SpriteRenderer), typeof (Animator), typeof (CarryBlock), typeof (SpringAction)), "Block"), 1, 1, false), x, 1);
			spring.AddComponent<Rigidbody2D> ().isKinematic = true;
			At (Box (Make ("SpringJudge", spring.transform, typeof (SpringJudge)), 0.8f, 0.2f, true), 0, 0.55f);
			Host.Clip (spring.GetComponent<Animator> (), "shrink", 0.2f, "Springaction");
		}

		// The auto mode of the stories and the credit: a field and くろまる walking on it by itself.
		static GameObject AutoWalk (Transform root, int stage)
		{
			Tagged (Make ("Player", root, typeof (GameMode)), "Player").GetComponent<GameMode> ().gamemode = GameMode.Gamemode.auto;
			Field (root, -4, 14);
			GameObject chara = Charactor (root, 0, 0.95f, stage);
			// The same 0.02 that each trigger hands back as its next speed. Scene1 raises it to
			// 0.04, with a count of 10.
			chara.GetComponent<Move> ().AutoModespeed = 0.02f;
			return chara;
		}

		// A trigger across the way, which くろまる passes through.
		static GameObject Zone (Transform parent, string name, float x)
		{
			return At (Box (Make (name, parent), 1, 3, true), x, 1);
		}

		// A trigger that sets くろまる's speed while it passes (CharactorSpeedManager).
		static GameObject Trigger (Transform parent, string name, float x, GameObject chara, float speed, int count, float next)
		{
			GameObject t = Zone (parent, name, x);
			CharactorSpeedManager csm = t.AddComponent<CharactorSpeedManager> ();
			csm.Chara = chara;
			csm.speed = speed;
			csm.count = count;
			csm.nextspeed = next;
			return t;
		}

		static StoryAnimationManager Animation (GameObject trigger, GameObject chara, string[] on, string[] off)
		{
			StoryAnimationManager anim = trigger.AddComponent<StoryAnimationManager> ();
			anim.Chara = chara;
			anim.onanimation = on;
			anim.offanimation = off;
			anim.animationspeed = 1;
			return anim;
		}

		static GameObject StoryObj (string name)
		{
			return Host.Asset (() => Tagged (At (Make (name, null), 0, 0.6f), "StoryObj"));
		}

		// A story, played in auto mode: くろまる walks through triggers that set its speed. Scene1 puts an
		// object on it, starts its clips (a flower put on by CharactorAction), plays an SE, removes a prop and
		// widens the camera's range; Scene2 turns it back, starts the clip that takes its objects off and fades
		// the music; End ends the story (Story7: StoryEndManager, to the Credit the first time); the skip button
		// (Scenetoback) ends it at once. Story1: the rice ball eaten in くろまる's clip; Story3: the ribbon blown
		// off by the whirlwind to a bird; Story7: shiroko's goal jump.
		public static GameObject Story (int n)
		{
			GameObject root = Make ("Story" + n, null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback));
			// The camera's range ends at 2 until Scene1's CameraStartChange widens it to run from
			// -2 to 6.
			MainCamera (root.transform, 0, 2, typeof (StoryCameraPos)).GetComponent<StoryCameraPos> ().endpoint = 2;
			GameObject bgm = Music (root.transform, "bgm_story");
			BackGroundSelect bg = Background (root.transform, true);
			bg.story = true;
			bg.background = new Sprite { name = "bg_story" + n };
			// Stage n * 8 is world n's last stage, so Story1 uses "1-8" and Story7 uses "7-8".
			// Since n is at least 1, this is never 0, so the story's くろまる never gets the
			// tutorial's setup.
			GameObject chara = AutoWalk (root.transform, n * 8);
			chara.AddComponent<CharactorAction> ();
			Animator clips = chara.GetComponent<Animator> ();
			Host.Clip (clips, "happy", 0.2f, "CreatePrefab", StoryObj ("story_flower"));
			Host.Clip (clips, "surprise", 0.2f, "DeletePrefab");
			GameObject prop = At (Make ("story_prop", root.transform), 3, 1);

			GameObject scene1 = Trigger (root.transform, "Scene1", 1.5f, chara, 0.04f, 10, 0.02f);
			scene1.AddComponent<StoryManager> ().Chara = chara;
			// Story3 gets the ribbon in place of the hat.
			scene1.GetComponent<StoryManager> ().TutorialObj_in = new[] { n == 3 ? Ribbon () : StoryObj ("story_hat") };
			Animation (scene1, chara, n == 1 ? new[] { "happy", "eat" } : new[] { "happy" }, new string[0]);
			StorySeShot se = scene1.AddComponent<StorySeShot> ();
			se.se = new AudioClip { name = "story_se" };
			se.shotcount = 10;
			StoryDeleteObj delete = scene1.AddComponent<StoryDeleteObj> ();
			delete.delcount = 5;
			delete.delobj = prop;
			CameraStartChange range = scene1.AddComponent<CameraStartChange> ();
			range.s_point = -2;
			range.e_point = 6;

			GameObject scene2 = Trigger (root.transform, "Scene2", 6, chara, 0.02f, 20, 0.02f);
			CharactorChangeRotate turn = scene2.AddComponent<CharactorChangeRotate> ();
			turn.Chara = chara;
			turn.rotatetime = 10;
			scene2.AddComponent<StoryBGMFadeOut> ().BGM = bgm;

			// x -1.5 is behind くろまる's start at 0. It is reached only after Scene2 at x 6 has
			// turned くろまる around; Scene1 at 1.5 is passed first, on the way out. After this
			// trigger the speed is 0, except in Story7, where it stays 0.02.
			GameObject end = Trigger (root.transform, "End", -1.5f, chara, 0.02f, 5, n == 7 ? 0.02f : 0);
			if (n == 7) {
				end.AddComponent<StoryEndManager> ();
				// Same box and height as くろまる, so shiroko stands on the field at x 8.
				GameObject shiroko = At (Box (Make ("shiroko", root.transform, typeof (Animator), typeof (Story7_shiroko_animation)), 0.9f, 0.9f, false), 8, 0.95f);
				shiroko.AddComponent<Rigidbody2D> ();
				Host.Clip (shiroko.GetComponent<Animator> (), "goal", 0.2f, "story_goaljump");
				Animation (scene2, shiroko, new[] { "goal" }, new string[0]);
			} else {
				Animation (scene2, chara, new[] { "surprise" }, new[] { "happy" });
			}
			if (n == 1) {
				At (Make ("story_onigiri", root.transform), 1.5f, 1);
				chara.AddComponent<Story1_Destroy> ();
				Host.Clip (clips, "eat", 0.3f, "RiceDestroy");
			}
			if (n == 3) {
				GameObject wind = At (Make ("tatsumaki_move", root.transform), 9, 1);
				tatsumakianimation spin = Box (Make ("tatsumaki", wind.transform, typeof (SpriteRenderer)), 1, 2, true).AddComponent<tatsumakianimation> ();
				spin.t1 = new Sprite { name = "tatsumaki_1" };
				spin.t2 = new Sprite { name = "tatsumaki_2" };
				At (Box (Make ("story_bird", root.transform, typeof (storybirdmove)), 2, 2, true), 4, 5.5f);
			}
			return root;
		}

		// Story3's ribbon on くろまる's head: it flies off when the whirlwind reaches it.
		static GameObject Ribbon ()
		{
			return Host.Asset (() => Box (Tagged (At (Make ("Story3_ribon", null, typeof (RibonFly)), 0, 0.6f), "StoryObj"), 0.5f, 0.5f, true));
		}

		// Story select: a button for each story the player reached (StoryActive), 1-7 to Story1-7 and 8 to the
		// Complete, through ChangeScene; the back button (Scenetoback).
		static GameObject StorySelect ()
		{
			GameObject root = Make ("StorySelect", null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback), typeof (ChangeScene));
			for (int i = 1; i <= 8; i++) Make ("StoryButton" + i, root.transform, typeof (Image), typeof (StoryActive)).GetComponent<StoryActive> ().storynum = i;
			return root;
		}

		// The message: its popup (popup_message, with the back button) shown on GameUI over a moving background.
		static GameObject Message ()
		{
			GameObject root = Make ("Message", null, typeof (MessageManager));
			Make ("GameUI", root.transform, typeof (Canvas));
			FitCamera ("AroundCamera", root.transform, 0, 0, 1.5f);
			BackOfBack (root.transform);
			return root;
		}

		// The credit: くろまる walks to its end (StoryEnd); the skip button (Scenetoback) ends it at once.
		static GameObject Credit ()
		{
			GameObject root = Make ("Credit", null, typeof (AudioSource), typeof (SEManager), typeof (Scenetoback));
			MainCamera (root.transform, 0, 2);
			Music (root.transform, "bgm_credit");
			// Stage 64, "8-8", the last one.
			AutoWalk (root.transform, 64);
			Zone (root.transform, "CreditEnd", 6).AddComponent<StoryEnd> ();
			return root;
		}

		// The screen point over a world point, as seen through the camera.
		public static Vector3 ScreenPoint (Camera camera, float x, float y)
		{
			// The camera viewport's size in pixels, since rect is given in 0-1 fractions of the
			// screen.
			float h = Screen.height * camera.rect.height, w = Screen.width * camera.rect.width;
			Vector3 c = camera.transform.position;
			// For an orthographic camera, orthographicSize is half the view's height in world
			// units, and half its width is that times w / h. For example, with a full 360x640
			// screen, size 0.95 and the camera at (0, 2), the world point (0, 2) gives (180, 320)
			// and (0, 2.95) gives (180, 640). The rect's x and y offsets shift the result into a
			// partial viewport such as the tutorial's inset.
			return new Vector3 ((x - c.x) / (camera.orthographicSize * w / h) * w / 2 + w / 2 + Screen.width * camera.rect.x, (y - c.y) / camera.orthographicSize * h / 2 + h / 2 + Screen.height * camera.rect.y, 0);
		}
	}
}

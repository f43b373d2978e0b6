/*
 * Downloads a cached asset bundle and instantiates per-scene content from it. Start keeps one
 * persistent copy across scene loads unless isnt_stage is set, then starts Dl. Dl loads the
 * bundle, shows an error popup on a failed first load from Title, and preloads the story and menu
 * prefabs. Update reacts to the active scene: on Map, LoadStage loads unlocked stage prefabs; on
 * Stage, the prefab chosen by csn is spawned; and when any other scene is entered, InstantiateObj
 * spawns that scene's prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LoadBundle_Stage : MonoBehaviour {

	public bool instance;
	public AssetBundle bundle;
	GameObject stageobj;
	GameObject stagebundle;

	bool createflug;
	bool stageinfoload;
	bool otherinfoload;

	WWW www;

	public float loadprogress;

	/// <summary>
	/// Stage prefabs by stage number minus one, with 64 slots for 8 worlds of 8 stages.
	/// </summary>
	GameObject[] stageinfo = new GameObject[8*8];
	GameObject[] storyinfo = new GameObject[7];

	GameObject CreditBundle;
	GameObject MessageBundle;
	GameObject CompleteBundle;
	GameObject StorySelectBundle;

	public bool is_load;

	public GameObject popup_error;

	bool wwwload;

	public bool isnt_stage;

	int loadnum;

	bool is_stage;

	string prelevelname;

	void Start () {
		if (PlayerPrefs.GetInt ("Stage") == 0) {
			PlayerPrefs.SetInt ("Stage", 1);
		}

		if (!isnt_stage) {
			// A second BundleManager means an earlier persistent copy survived the scene load, so
			// this new one removes itself.
			if (GameObject.FindGameObjectsWithTag ("BundleManager").Length >= 2) {
				if (!created) {
					Destroy (this.gameObject);
				}
			} else {
				if (!created) {
					DontDestroyOnLoad (this.gameObject);
					created = true;
				}
			}
		}

		StartCoroutine ("Dl");


	}

	public IEnumerator Dl () {
		Debug.Log (Application.loadedLevelName);

        while (!Caching.ready) { yield return null; }

		string url = "https://bundles.example/s/StageBundle.unity3d";
		
		countstart = false;

		// The cached copy is reused when its version matches the given number; otherwise the
		// bundle is downloaded.
		using (www = WWW.LoadFromCacheOrDownload (url, 47)) {
			is_load = true;
			yield return www;
			if (www.error !=null) {
				// The popup appears only on Title before any successful load, because Firstload is
				// set to 1 after the first success.
				if (PlayerPrefs.GetInt ("Firstload") == 0 && Application.loadedLevelName == "Title") {
					is_load = false;
					popup_error = (GameObject)Instantiate (Resources.Load ("popup_error"));
					popup_error.transform.parent = GameObject.Find ("GameUI").transform;
					popup_error.transform.localPosition = Vector2.zero;
					// Update counts this down once per frame, so time freezes 10 frames after the
					// popup appears.
					scalezerocount = 10;
					countstart = true;
				} 
				// Throwing ends the coroutine, so nothing below runs after a failed download.
				throw new System.Exception("WWWダウンロードにエラーがありました:" + www.error); 
			}

			wwwload = true;
			PlayerPrefs.SetInt ("Firstload", 1);
			is_load = false;
			bundle = www.assetBundle;

			if (!otherinfoload && Application.loadedLevelName == "Title") {
				int num = 0;
				for (int i = 1; i <= 5; i++) {
					Debug.Log (num);
					storyinfo [num] = bundle.LoadAssetAsync<GameObject>(("Story" + i + "Bundle")).asset as GameObject;
					num++;
				}
				storyinfo[6] = bundle.LoadAssetAsync<GameObject>(("Story" + 7 + "Bundle")).asset as GameObject;

				CreditBundle = bundle.LoadAssetAsync<GameObject>(("CreditBundle")).asset as GameObject;
				MessageBundle = bundle.LoadAssetAsync<GameObject>(("MessageBundle")).asset as GameObject;
				CompleteBundle = bundle.LoadAssetAsync<GameObject>(("CompleteBundle")).asset as GameObject;
				StorySelectBundle = bundle.LoadAssetAsync<GameObject>(("StorySelectBundle")).asset as GameObject;
				otherinfoload = true;
			}

			Debug.Log ("LoadComplete");

			if (instance && isnt_stage) {
				stageobj = (GameObject)Instantiate (bundle.LoadAsset<GameObject> (Application.loadedLevelName + "Bundle"));
			}
		}
	}

	void LoadStage () {
		int num;

		if (!otherinfoload) {
			num = 0;
			for (int i = 1; i <= 5; i++) {
				Debug.Log (num);
				storyinfo [num] = bundle.LoadAssetAsync<GameObject>(("Story" + i + "Bundle")).asset as GameObject;
				num++;
			}
			storyinfo[6] = bundle.LoadAssetAsync<GameObject>(("Story" + 7 + "Bundle")).asset as GameObject;

			CreditBundle = bundle.LoadAssetAsync<GameObject>(("CreditBundle")).asset as GameObject;
			MessageBundle = bundle.LoadAssetAsync<GameObject>(("MessageBundle")).asset as GameObject;
			CompleteBundle = bundle.LoadAssetAsync<GameObject>(("CompleteBundle")).asset as GameObject;
			StorySelectBundle = bundle.LoadAssetAsync<GameObject>(("StorySelectBundle")).asset as GameObject;
			otherinfoload = true;
		}

		if (Application.loadedLevelName == "Map") {
			num = loadnum;

			// Loads every stage below the saved Stage count; for example, Stage 3 with loadnum 0
			// loads 1-1, 1-2 and 1-3.
			if (loadnum < PlayerPrefs.GetInt ("Stage")) {
				Debug.Log (loadnum);
				while (loadnum < PlayerPrefs.GetInt ("Stage")) {
					Debug.Log ("aaa");
					// Index 9 gives world 9/8+1=2 and stage 9%8+1=2, so asset 2-2.
					int worldid = loadnum / 8 + 1;
					int stageid = loadnum % 8 + 1;

					stageinfo [num] = bundle.LoadAssetAsync<GameObject> (worldid + "-" + stageid).asset as GameObject;

					num++;
					loadnum = num;
				}

			}
		}
	}

	bool countstart;

	int scalezerocount;

	bool created;

	void Update () {
		
		if (is_load && Application.loadedLevelName != "Map") {
			loadprogress = www.progress;
		}

		// Rebuilds the stage after DeleteAndCreateInstance, once the destroyed object reads as
		// null on a later frame.
		if (createflug && stageobj == null) {
			createflug = false;
			stageobj = (GameObject)Instantiate (stagebundle);

		}

		if (countstart) {
			scalezerocount--;

			if (scalezerocount == 0) {
				Time.timeScale = 0;
			}
		}

		// Runs once per Stage visit; csn is 1-based, so csn 3 spawns stageinfo[2].
		if (Application.loadedLevelName == "Stage" && !is_stage) {
			int csn = PlayerPrefs.GetInt("csn");
			stageobj = (GameObject)Instantiate (stageinfo [csn-1]);
			is_stage = true;

			stagebundle = stageinfo [csn-1];

			Debug.Log (csn);

			instance = true;

			stageinfoload = false;
		}

		if (Application.loadedLevelName != "Stage" && !isnt_stage) {
			// Comparing with last frame's scene name spawns the scene's prefab only on the first
			// frame of a new scene.
			if (prelevelname != Application.loadedLevelName) {
				InstantiateObj ();
			}

			instance = false;
			is_stage = false;
		}

		// The Stage branch clears stageinfoload, so each return to Map calls LoadStage again to
		// pick up newly unlocked stages.
		if (!stageinfoload && Application.loadedLevelName == "Map") {
			LoadStage ();
			stageinfoload = true;

		}

		prelevelname = Application.loadedLevelName;
	}

	void InstantiateObj () {
		switch (Application.loadedLevelName) {
		case "Complete":
			Instantiate (CompleteBundle);
			break;
		case "Credit":
			Instantiate (CreditBundle);
			break;
		case "Message":
			Instantiate (MessageBundle);
			break;
		case "StorySelect":
			Instantiate (StorySelectBundle);
			break;
		case "Story1":
			Instantiate (storyinfo[0]);
			break;
		case "Story2":
			Instantiate (storyinfo[1]);
			break;
		case "Story3":
			Instantiate (storyinfo[2]);
			break;
		case "Story4":
			Instantiate (storyinfo[3]);
			break;
		case "Story5":
			Instantiate (storyinfo[4]);
			break;
		case "Story7":
			Instantiate (storyinfo[6]);
			break;
		}
	}


	/// <summary>
	/// Acts only while a stage is instantiated; Update creates the replacement from stagebundle on
	/// a later frame.
	/// </summary>
	public void DeleteAndCreateInstance () {
		if (instance) {
			Destroy (stageobj);

			createflug = true;
		}
	}

	public void load_again () {
		GameObject _temp = GameObject.Find ("Popup_error(Clone)");

		Destroy (_temp);

		StartCoroutine ("Dl");
	}

}

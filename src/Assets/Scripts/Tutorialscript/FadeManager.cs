/*
 * Keeps one fader alive across scenes and runs scene changes through it: LoadLevel ignores calls
 * while SceneChange is set, hides the banner and starts TransScene, which fades an overlay in over
 * interval seconds, loads the scene, fades out and clears SceneChange. OnGUI draws the overlay
 * while fading, white with the loading texture or black around Story7, Complete and Credit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeManager : MonoBehaviour
{
	static FadeManager instance;
	private float fadeAlpha;
	private bool isFading;
	public Color fadeColor;
	private Texture2D texture;
	private GameObject admob;
	public bool SceneChange;
	public bool is_color_black;
 
	/// <summary>
	/// Finds the first FadeManager in the scene on first use and caches it; if none exists it logs
	/// an error and returns null.
	/// </summary>
	public static FadeManager Instance{
		get{
			if (instance == null) {
				instance = (FadeManager)FindObjectOfType (typeof(FadeManager));

				if (instance == null) {
					Debug.LogError (typeof(FadeManager) + "is nothing");
				}
			}

			return instance;
		}
	}
	public void Awake(){
		admob = GameObject.Find ("AdMobManager");
		// A second copy destroys itself, so only the first survives scene loads.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad (this.gameObject);
    }
 
	public void OnGUI(){
		if(isFading){
			if (!is_color_black) {
				texture = Resources.Load ("loading") as Texture2D;
				fadeColor = Color.white;
				fadeColor.a = fadeAlpha;
				GUI.color = fadeColor;
			} else {
				texture = Texture2D.whiteTexture;
				fadeColor = Color.black;
				fadeColor.a = fadeAlpha;
				GUI.color = fadeColor;
			}
         GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
		}

		if(DebugMode && !isFading){
			List<string> sceneBuildID = new List<string> ();
			sceneBuildID.Add ("SampleScene");
			if(sceneBuildID.Count == 0){
				GUI.Box (new Rect (10, 10, 200, 50), "Fade Manager(Debug Mode)");
				GUI.Label (new Rect (20, 35, 180, 20), "Scene not found.");
			} else {
				// The box grows 25 pixels per listed scene; with one entry it is 75 pixels tall.
				GUI.Box (new Rect (10, 10, 300, 50 + sceneBuildID.Count * 25), "Fade Manager(Debug Mode)");

				GUI.Label (new Rect (20, 30, 280, 20), "Current Scene : " + Application.loadedLevelName);

				int index = 0;
				foreach (string mapPath in sceneBuildID) {
					
					if (GUI.Button (new Rect (20, 55 + index * 25, 100, 20), "Load Level")) {
						LoadLevel(mapPath, 1.0f);
					}

					GUI.Label (new Rect (125, 55 + index * 25, 1000, 20), mapPath);
					index++;
				}

			}
		}


	}
		
    public void LoadLevel(string scene, float interval){
        if (!SceneChange) {
			// Colour is picked from the scene being left, and again at the end of TransScene from
			// the scene arrived at.
			if (Application.loadedLevelName == "Story7" || Application.loadedLevelName == "Complete" || Application.loadedLevelName == "Credit") {
				is_color_black = true;
			} else {
				is_color_black = false;
			}
		}
		if (SceneChange == false) {
			if (admob != null && admob.GetComponent<AdMobManager> ()) {
				admob.GetComponent<AdMobManager> ().DestroyBanner ();
			}
			SceneChange = true;
			StartCoroutine (TransScene (scene, interval));
		}
	}
	IEnumerator TransScene(string scene,float interval){
		isFading = true;
		if (admob != null && admob.GetComponent<AdMobManager> ()) {
			admob.GetComponent<AdMobManager> ().changesceneend = false;
		}
		float time = 0;
		while (time <= interval){
			// alpha is time over interval, so halfway through a 0.35 second fade it is 0.5;
			// Time.deltaTime is scaled, which is why callers reset time scale to 1 before fading.
			fadeAlpha = Mathf.Lerp(0f,1f,time/interval);
			time += Time.deltaTime;
			yield return 0;
		}
		// Fades longer than 2 seconds get a 0.35 second fade-out unless the target is Credit, so
		// Story7 to Credit at 2.9 keeps 2.9 both ways.
		if (interval > 2f && scene != "Credit") {
			interval = 0.35f;
		}
		Application.LoadLevel (scene);
		time = 0;
		while (time <= interval){
			fadeAlpha = Mathf.Lerp(1f,0f,time/interval);
			time += Time.deltaTime;
			yield return 0;
		}
		// Clearing SceneChange lets the next LoadLevel call start a new transition.
		SceneChange = false;
		if (admob != null && admob.GetComponent<AdMobManager> () && (Application.loadedLevelName == "Title" || Application.loadedLevelName == "Map")) {
			admob.GetComponent<AdMobManager> ().ShowBanner ();
		}
		if (!SceneChange) {
			if (Application.loadedLevelName == "Story7" || Application.loadedLevelName == "Complete" || Application.loadedLevelName == "Credit") {
				is_color_black = true;
			} else {
				is_color_black = false;
			}
		}
		isFading = false;
		if (admob != null && admob.GetComponent<AdMobManager> ()) {
			admob.GetComponent<AdMobManager> ().changesceneend = true;
		}
	}
	public bool DebugMode = true;

    float realDeltaTime;
    float lastRealTime;
}

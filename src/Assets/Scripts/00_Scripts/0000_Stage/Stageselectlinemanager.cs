/*
 * Fills one stage line Image once StageSudden has set stagenum. Lines of stages already recorded
 * in SuddenLineNum jump to max_len, and a world's first stage also raises MiddleLine to the
 * previous world's number. The line of the saved current stage grows by 0.0095 per frame up to
 * max_len, keeping MapManager's MapAnimation true while it grows. Stages above 56 are handled only
 * when World is 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stageselectlinemanager : MonoBehaviour {
	
	public float max_len;
	public int stagenum;
	bool is_called;
	GameObject mapmanager;

	// Use this for initialization
	void Start () {
		mapmanager  = GameObject.Find("MapManager");
	}
	
	// Update is called once per frame
	void Update () {
		if (!is_called && stagenum != 0) {
			if (stagenum <= 56 || PlayerPrefs.GetInt ("World") == 8) {
				if (PlayerPrefs.GetInt("SuddenLineNum") >= stagenum) {
					gameObject.GetComponent<Image> ().fillAmount = max_len;
					if (stagenum % 8 == 1 && PlayerPrefs.GetInt ("MiddleLine") < (stagenum - 1) / 8) {
						PlayerPrefs.SetInt ("MiddleLine", (stagenum - 1) / 8);
					}
					is_called = true;
				} else if (PlayerPrefs.GetInt ("Stage") == stagenum) {
					if (gameObject.GetComponent<Image> ().fillAmount < max_len) {
						if (stagenum % 8 != 1) { //1個前のステージのラインの伸ばし方
							gameObject.GetComponent<Image> ().fillAmount += 0.0095f;
						} else {
							gameObject.GetComponent<Image> ().fillAmount += 0.0095f;
						}
						mapmanager.GetComponent<MapAnimation> ().mapanimation = true;
						Debug.Log ("Start");
					} else {
						Debug.Log ("End");
						mapmanager.GetComponent<MapAnimation> ().mapanimation = false;
					}
				}
			}
		}
	}
}

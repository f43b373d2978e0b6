/*
 * Fades in a stage button after the line leading to it finishes. On start it finds the sibling
 * StageselectLine k, where k is the stage's number within its world, and passes it the stage
 * number. Buttons beyond the saved Stage are destroyed. The current stage stays transparent until
 * SuddenLineNum records it, and its alpha then rises by 0.2 per frame once the line is full, after
 * which it saves SuddenLineNum and clears MapAnimation.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSudden : MonoBehaviour {

	Stageselectlinemanager selm;//ラインマネージャーのスクリプト
	GameObject Line;
	public int Stagenum;
	float a;
	LastWorldManager lwm;
	GameObject mapmanager;

	// Use this for initialization
	void Start () {
		mapmanager = GameObject.Find ("MapManager");
		lwm = mapmanager.GetComponent<LastWorldManager> ();
		foreach (Transform child in gameObject.transform.parent) {
			// Example: for stage 19, 19 - (18/8)*8 = 3 selects StageselectLine3.
			if(child.name=="StageselectLine" + (Stagenum - (Stagenum - 1) / 8 * 8)){
				Line = child.gameObject;
			}
		}
		selm = Line.GetComponent<Stageselectlinemanager> ();
		selm.stagenum = Stagenum;
		a = 1.0f;
		if (PlayerPrefs.GetInt ("Stage") == Stagenum && (Stagenum <= 56 || lwm.is_completed)) {
			if(PlayerPrefs.GetInt("SuddenLineNum") < Stagenum){
				a = 0.0f;
			}
		}else if (PlayerPrefs.GetInt ("Stage") < Stagenum) {
			Destroy(gameObject);
			a = 0.0f;
		}
		GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, a);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("Stage") == Stagenum && (Stagenum <= 56 || PlayerPrefs.GetInt("World")==8)) {
			if(PlayerPrefs.GetInt("SuddenLineNum") < Stagenum && Line.gameObject.GetComponent<Image> ().fillAmount >= selm.max_len){
				a+=0.2f;
				if(a>1.0f){
					a=1.0f;
					mapmanager.GetComponent<MapAnimation>().mapanimation = false;
					PlayerPrefs.SetInt("SuddenLineNum",Stagenum);
				}
				GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, a);
			}
		}
	}
}

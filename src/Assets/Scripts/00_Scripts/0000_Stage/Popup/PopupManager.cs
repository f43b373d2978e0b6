/*
 * For 13 frames it holds MapAnimation true, then each frame picks a popup number from the saved
 * World and Stage. If that number is above the saved PopupWatch and no animation is running, it
 * turns on popup_back. Once the backdrop is active it marks the AdMob manager as busy and, 18
 * frames later, instantiates "Popup_N" under NomoveCanvas and saves N as PopupWatch.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {
	int flag_number=0;
	int back_countdown;
	int flag_countdown;
	public GameObject popup_back;
	GameObject nomovecanvas;

	// Use this for initialization
	void Start () {
		back_countdown = 13;
		flag_countdown = 18;
		nomovecanvas = GameObject.Find ("NomoveCanvas");
	}

	// Update is called once per frame
	void Update () {
		if (back_countdown >= 0) { //プレイヤーが動き始めるまでMapAnimationをtrueに
			gameObject.GetComponent<MapAnimation> ().mapanimation = true;
			// Clearing the flag on the last countdown frame lets the popup check below pass.
			if(back_countdown == 0){
				gameObject.GetComponent<MapAnimation>().mapanimation = false;
			}
			back_countdown--;
		} else {
			PopupFlag ();//三つのフラグから、表示するポップアップの決定
			if(flag_number!=0 && !gameObject.GetComponent<MapAnimation>().mapanimation && PlayerPrefs.GetInt("PopupWatch") < flag_number){
				popup_back.SetActive(true);
			}

			if(popup_back.activeSelf){
				GameObject.Find("AdMobManager").GetComponent<AdMobManager>().is_popup = true;
				if (flag_countdown >= 0) { 
					if(flag_countdown ==0){
						GameObject g = (GameObject)Resources.Load("Popup_" + flag_number);
						g = (GameObject)Instantiate(g, g.transform.position, Quaternion.identity); 
						g.transform.parent = nomovecanvas.transform;
						g.transform.localPosition = Vector3.zero;
						g.transform.localScale = new Vector3 (1, 1, 1);
						PlayerPrefs.SetInt("PopupWatch", flag_number);
					}
					flag_countdown --;
				}
			}
		}
	}

	void PopupFlag(){
		flag_number = 0;
		// World 2 gives 1, World 7 at stage 57 gives 2, World 8 gives 3; anything else gives 0,
		// which shows nothing.
		if (PlayerPrefs.GetInt ("World") == 2 ) {
			flag_number = 1;
		}else if(PlayerPrefs.GetInt ("World") == 7 && PlayerPrefs.GetInt ("Stage")==57){
			flag_number = 2;
		}else if(PlayerPrefs.GetInt ("World")==8){
			flag_number = 3;
		}
	}
}

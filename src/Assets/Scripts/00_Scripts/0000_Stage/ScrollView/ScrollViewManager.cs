/*
 * Chooses the world page that the ScrollRect shows on start. When the saved World is more than
 * MiddleLine+1, it looks in the current world's page for the child tagged WorldUIMiddleLine. If
 * that line's fill is below 0.45 it shows the previous world and follows the line in Update;
 * otherwise it shows the LastContent page. In all other cases it shows LastContent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewManager : MonoBehaviour {
	bool onmiddle;
	GameObject content;
	GameObject middle_line;
	int content_num;

	// Use this for initialization
	void Start () {
		onmiddle = false;
		content_num = PlayerPrefs.GetInt ("LastContent");
		content = GameObject.Find ("World1");
		//プレイヤーが2世界目に行ったことがあるとき
		if (PlayerPrefs.GetInt ("World") > PlayerPrefs.GetInt ("MiddleLine") + 1) {
			if (PlayerPrefs.GetInt ("World") > 1) {
				GetContent (PlayerPrefs.GetInt("World"));
				foreach (Transform child in content.transform) {
					if (child.tag == "WorldUIMiddleLine") {
						middle_line = child.gameObject;
						if (middle_line.GetComponent<Image> ().fillAmount < 0.45f) {
							onmiddle = true;
							GetContent (PlayerPrefs.GetInt ("World") - 1);
						} else {
							GetContent (PlayerPrefs.GetInt ("LastContent"));
						}
					}
				}
			}
		} else {
			GetContent (content_num); 
		}
	}

	void GetContent(int Worldnum){
		// Only 1 to 8 map to pages; other numbers, such as an unsaved LastContent that reads 0,
		// keep the current content object, which starts as World1.
		switch (Worldnum) {
		case 1:
			content=GameObject.Find ("World1");
			break;
		case 2:
			content=GameObject.Find ("World2");
			break;
		case 3:
			content=GameObject.Find ("World3");
			break;
		case 4:
			content=GameObject.Find ("World4");
			break;
		case 5:
			content=GameObject.Find ("World5");
			break;
		case 6:
			content=GameObject.Find ("World6");
			break;
		case 7:
			content=GameObject.Find ("World7");
			break;
		case 8:
			content=GameObject.Find ("World8");
			break;
		}
		GetComponent<ScrollRect> ().content = content.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		if (onmiddle) {
			if(middle_line.GetComponent<Image>().fillAmount >=middle_line.GetComponent<Stageselectlinemanager>().max_len){
				onmiddle=false;
			}
			// Once the line passes 0.45 the view jumps to the current world; onmiddle clears when
			// the line reaches its max_len.
			if (middle_line.GetComponent<Image> ().fillAmount >= 0.45f) {
				GetContent (PlayerPrefs.GetInt ("World"));
			}
		}
	}
}

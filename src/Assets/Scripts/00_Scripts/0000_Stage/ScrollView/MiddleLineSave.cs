using UnityEngine;

public class MiddleLineSave : MonoBehaviour {
	Line_Mask lm;
	// Use this for initialization
	void Start () {
		lm = GetComponent<Line_Mask> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Once the middle line reaches 0.45 fill, records this world in MiddleLine; the value only
		// ever rises.
		if (gameObject.GetComponent<UnityEngine.UI.Image> ().fillAmount >= 0.45f && PlayerPrefs.GetInt ("MiddleLine") < lm.World) {
			PlayerPrefs.SetInt ("MiddleLine", lm.World);
		}
	}
}

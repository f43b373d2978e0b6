using UnityEngine;

public class ResetHintnumber : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Entering this scene puts the hint-watch counter back to zero.
		PlayerPrefs.SetInt ("WatchHintcount", 0);
	}
}

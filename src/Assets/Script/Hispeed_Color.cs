using UnityEngine;
using UnityEngine.UI;

public class Hispeed_Color : MonoBehaviour {

	public Sprite hi_on;
	public Sprite hi_off;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Any other time scale, such as 0, leaves the current sprite in place.
		if (Time.timeScale == 2) {
			this.gameObject.GetComponent<Image> ().sprite = hi_on;
		}
		if (Time.timeScale == 1) {
			this.gameObject.GetComponent<Image> ().sprite = hi_off;
		}
	}

	

}

using UnityEngine;
using UnityEngine.UI;

public class FlashUIObj : MonoBehaviour {

	int countdown;
	int alpha;

	// Use this for initialization
	void Start () {
		// Starting at 1 means the first toggle, after 30 fixed steps, hides the image.
		alpha = 1;
		countdown = 30;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		countdown--;
		// The image blinks fully on or off every 30 fixed steps.
		if (countdown == 0) {
			alpha = alpha == 1 ? 0 : 1;
					
			Image image = this.gameObject.GetComponent<Image>();
					
			image.color = new Color (1, 1, 1, alpha);

			countdown = 30;
					
		}
	}
}

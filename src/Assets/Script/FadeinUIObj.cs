using UnityEngine;
using UnityEngine.UI;

public class FadeinUIObj : MonoBehaviour {

	float a;

	// Use this for initialization
	void Start () {
			// Starts fully transparent.
			Image image = this.gameObject.GetComponent<Image>();
		
			image.color = new Color (1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Rises by 0.05 per fixed step, reaching full alpha in about 20 steps.
		if (a < 1) {
			a += 0.05f;
		}

		Image image = this.gameObject.GetComponent<Image>();

		image.color = new Color (1, 1, 1, a);
	}
}

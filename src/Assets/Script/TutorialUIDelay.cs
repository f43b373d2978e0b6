/*
 * Keeps the Image hidden for countdown fixed updates, then shows it fully once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUIDelay : MonoBehaviour {

	public int countdown;

	// Use this for initialization
	void Start () {
		Image image = this.gameObject.GetComponent<Image>();
		
		image.color = new Color (1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (countdown > 0) {
			countdown--;
			Image image = this.gameObject.GetComponent<Image>();
			
			image.color = new Color (1, 1, 1, 0);

		} else if (countdown == 0)
		{
			// Dropping to -1 makes both branches skip, so the image is set opaque only once.
			countdown--;

			Image image = this.gameObject.GetComponent<Image>();
			
			image.color = new Color (1, 1, 1, 1);
		}
	
	}
}

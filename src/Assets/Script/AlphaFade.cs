/*
 * Pulses the attached Image's alpha up and down each physics step, and removes the StartTap prompt
 * once the game mode leaves title.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaFade : MonoBehaviour {
	
	float a;

	GameObject player;

	bool is_up;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		is_up = true;

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (is_up) {
			// At 0.025 per step, a full rise from 0 to 1 takes 40 fixed updates.
			a += 0.025f;
			is_up = a >= 1 ? false : true;
		} else {
			a -= 0.025f;
			is_up = a <= 0 ? true : false;
		}
		Image image = this.gameObject.GetComponent<Image>();
		
		image.color = new Color (1, 1, 1, a);

		if (this.gameObject.name == "StartTap" && player.GetComponent<GameMode>().gamemode != GameMode.Gamemode.title) {

			Destroy(this.gameObject);

		}

	}

}

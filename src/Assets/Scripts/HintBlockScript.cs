/*
 * Blinks the block yellow while on_hint is set. Every 18 frames is_alpha flips, so the sprite
 * alternates between opaque yellow and invisible. Otherwise the sprite stays fully transparent.
 * The cycle counts frames, so its speed depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintBlockScript : MonoBehaviour{
	int countdown;
	int alpha;
	GameObject player;
	public bool on_hint;
	float sita;
	bool is_alpha;
	void Start(){
		countdown = 18;
		player = GameObject.FindWithTag ("Player");
		this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
	}
	void Update(){
		countdown--;
		if (countdown <= 0) {
			countdown = 18;
			is_alpha = is_alpha ? false : true;
		}
		if (on_hint) {
			alpha = is_alpha ? 1 : 0;
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 0, alpha);
		} else {
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		}
	}
}

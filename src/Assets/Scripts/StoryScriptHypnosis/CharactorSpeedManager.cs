/*
 * After a Charactor-tagged object enters, holds Chara at speed while count runs down one per
 * physics step, then switches to nextspeed and destroys itself.
 */
using UnityEngine;

public class CharactorSpeedManager : MonoBehaviour
{
	float prespeed;
	public float speed;
	public float nextspeed;
	public int count;
	public GameObject Chara;
	Move move;
	bool hit;

	// Use this for initialization
	void Start ()
	{
		move = Chara.GetComponent<Move> ();
	}

	void FixedUpdate ()
	{
		if (hit) {
			// A count of -1 skips the timed phase: speed is applied once and this object removes
			// itself.
			if (count == -1) {
				move.AutoModespeed = speed;
				Destroy (this.gameObject);
			}
			if (count > 0) {
				count -= 1;
				move.AutoModespeed = speed;
			} else if (count == 0) {
				// A nextspeed of 0 ends the scene: time scale returns to 1 and Lastscene loads.
				if (nextspeed == 0) {
					Time.timeScale = 1f;
					FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 0.35f);
				}
				move.AutoModespeed = nextspeed;
				Destroy (this.gameObject);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Charactor") {
			hit = true;
		}
	}
}

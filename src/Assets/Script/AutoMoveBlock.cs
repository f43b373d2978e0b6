/*
 * Moves the block one unit at a time on a countdown, right while automove.x is positive, then down
 * while automove.y is positive, playing the carry sound on each step.
 */
using UnityEngine;

public class AutoMoveBlock : MonoBehaviour {

	public Vector2 automove;

	public int countdown;
	int contd;


	AudioClip CarrySE;

	GameObject player;

	// Use this for initialization
	void Start () {
		contd = countdown;
		CarrySE = (AudioClip)Resources.Load ("CarrySE");
		player = GameObject.FindWithTag ("Player");

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		contd--;

		if (contd <= 0) {
			Vector2 pos = (Vector2)this.gameObject.transform.position;

			if (automove.x > 0) {
				pos.x++;
				automove.x--;
				player.GetComponent<SEManager>().SEShot(CarrySE);
			} else if (automove.y > 0) {
				pos.y--;
				automove.y--;
				player.GetComponent<SEManager>().SEShot(CarrySE);
			}
			this.gameObject.transform.position = (Vector3)pos;

			// With countdown 5, contd reaches 0 on the fifth fixed update, so the block steps once
			// every 5.
			contd = countdown;
		}
	}
}

/*
 * Blinks the arrow images under this object while the game is paused and the MoveCamera camera has
 * depth -1, showing only arrows whose VectorActive flag is set; in any other state the first four
 * images are made transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flash_vector : MonoBehaviour
{
	int countdown;
	int alpha;
	Image[] image;
	GameObject movecam;
	GameObject Player;

	// Use this for initialization
	void Start ()
	{
		Player = GameObject.FindWithTag("Player");
		countdown = 30;
		alpha = 1;
		image = this.gameObject.GetComponentsInChildren<Image> ();
		movecam = GameObject.Find ("MoveCamera");
		for (int i = 0; i < 4; i++) {
			image [i].color = new Color (1f, 1f, 1f, 0f);
		}
	}

	void FixedUpdate ()
	{
		if (movecam.GetComponent<Camera> ().depth == -1 && Player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause) {
			// countdown counts physics steps: every 30 steps alpha flips between 1 and 0, so an
			// active arrow shows for 30 steps, then hides for 30.
			countdown -= 1;
			if (countdown == 0) {
				alpha = alpha == 1 ? 0 : 1;
				countdown = 30;
			}
			foreach (Transform child in this.gameObject.transform) {
				if (child.gameObject.GetComponent<VectorActive> ().active == true) {
					child.gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, alpha);
				} else {
					child.gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				}
			}
		} else {
			for (int i = 0; i < 4; i++) {
				image [i].color = new Color (1f, 1f, 1f, 0f);
			}
		}
	}
}

using UnityEngine;

public class Pause_color : MonoBehaviour
{
	public Sprite pause_on;
	public Sprite pause_off;

	private GameObject player;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
	}

	// Update is called once per frame
	void Update ()
	{
		// Shows pause_on while the Player's GameMode is pause and pause_off in every other mode,
		// rechecked every frame.
		if (player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause) {
			this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = pause_on;
		} else {
			this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = pause_off;
		}
	}
}

/*
 * Moves this camera each physics step unless the player's GameMode is death: x follows Charactor
 * plus posx within startpoint to endpoint, and with upscrool y creeps up while grounded and snaps
 * down past a neutral offset.
 */
using UnityEngine;

public class StoryCameraPos : MonoBehaviour
{
	GameObject Player;
	GameObject RealPlayer;
	Vector3 position;
	Vector3 postpos;
	public Vector3 velocity;
	public float startpoint;
	public float endpoint;
	public bool upscrool;
	public float upscr_downpoint;
	public float upscr_setpos;
	public float upscr_neutralpos;
	public float posx;
	// Use this for initialization
	void Start ()
	{
		position = this.gameObject.transform.position;
		postpos = position;
		Player = GameObject.Find ("Charactor");
		RealPlayer = GameObject.FindWithTag ("Player");
	}
	
	void FixedUpdate ()
	{
		if (RealPlayer.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.death) {
			MoveX ();
			if (upscrool == true) {
				if (Player.GetComponentInChildren<GroundJudge> ().isGrouded == true) {
					// y rises 0.05 per step while grounded, until it reaches player y plus
					// upscr_setpos.
					if (position.y < Player.transform.position.y + upscr_setpos) {
						position.y += 0.05f;
					}
				}
				if (position.y > Player.transform.position.y + upscr_neutralpos) {
					// The snap down to the neutral offset only happens while the camera is above
					// upscr_downpoint.
					if (this.gameObject.transform.position.y > upscr_downpoint) {
						position.y = Player.transform.position.y + upscr_neutralpos;
					}
				}
			}
			this.gameObject.transform.position = position;
			// velocity is this step's displacement, e.g. x moving from 3.00 to 3.05 gives 0.05.
			velocity = position - postpos;
			postpos = position;
		}
	}

	void MoveX ()
	{
		// Out of range, x keeps its last value: with start 0, end 10 and posx 2, a player at x 9
		// gives 11, so the camera stays.
		if (Player.transform.position.x + posx <= endpoint) {
			if (Player.transform.position.x + posx >= startpoint) {
				position.x = Player.transform.position.x + posx;
			}
		}
	}
}

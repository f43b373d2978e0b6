/*
 * When the character enters this trigger, spawns a tutorial block at pos, names it by blocknumber
 * so MoveTutorialBlock can find it, and passes move and countdown to its AutoMoveBlock.
 */
using UnityEngine;

public class CreateTutorialBlock : MonoBehaviour {

	public GameObject tutorialblock;

	public Vector2 pos;

	public Vector2 move;

	public int countdown;

	public int blocknumber;


	GameObject player;
	stagedata sd;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		sd = player.GetComponent<stagedata> ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Charactor") {
			
			GameObject blo = Instantiate (tutorialblock);

			blo.name = "TutorialBlock" + blocknumber;

			// Lowers the stage data's first count by one for each entry.
			sd.num [0]--;
			
			blo.transform.position = pos;

			blo.GetComponent<AutoMoveBlock>().automove = move;

			blo.GetComponent<AutoMoveBlock>().countdown = countdown;
		}
	}
}

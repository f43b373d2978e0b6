/*
 * Marks a carried block for cancel while it overlaps anything tagged "CantPut", "Block", "Field"
 * or "Goal", and shows the cancel sprite while marked. If the block has become a "Block" with the
 * mark still set, it plays the cancel sound and calls TapJudge.DeleteBlock. Trigger and collision
 * callbacks both set and clear the mark, because CarryBlock switches the collider between trigger
 * and solid.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteBlock : MonoBehaviour{
	GameObject Player;
	AudioClip CancelSE;
	Sprite spr;
	public Sprite cancel;
	TapJudge tj;
	public bool isdeleted;
	void Start(){
		Player = GameObject.FindWithTag ("Player");
		tj = Player.GetComponent<TapJudge> ();
		isdeleted = false;
		// The original sprite is kept so it can be restored when the mark clears.
		spr = this.gameObject.GetComponent<SpriteRenderer> ().sprite;
		CancelSE = (AudioClip)Resources.Load ("CancelSE");
	}
	void Update () {
		// This runs on every frame the condition holds, so the sound and the DeleteBlock call
		// repeat for as long as the block stays a marked "Block".
		if (transform.tag == "Block" && isdeleted) {
			Player.GetComponent<SEManager> ().SEShot (CancelSE);
			tj.DeleteBlock ();
		}
		if (isdeleted == true) {
			this.gameObject.GetComponent<SpriteRenderer> ().sprite = cancel;
		} else {
			this.gameObject.GetComponent<SpriteRenderer> ().sprite = spr;
		}
	}
	void OnTriggerStay2D(Collider2D other){
		// Marks are only set or cleared while the block is carried; after the retag to "Block",
		// the flag keeps its last value.
		if (this.gameObject.transform.tag == "CarryBlock") {
			if (other.transform.tag == "CantPut" || other.transform.tag == "Block" || other.transform.tag == "Field" || other.transform.tag == "Goal") {
				isdeleted = true;
			}
		}
	}
	void OnCollisionStay2D(Collision2D other){
		if (this.gameObject.transform.tag == "CarryBlock") {
			if (other.transform.tag == "CantPut" || other.transform.tag == "Block" || other.transform.tag == "Field" || other.transform.tag == "Goal") {
				isdeleted = true;
			}
		}
	}
	void OnCollisionExit2D(Collision2D other){
		if (this.gameObject.transform.tag == "CarryBlock") {
			Debug.Log ("a");
			if (other.transform.tag == "CantPut" || other.transform.tag == "Block" || other.transform.tag == "Field" || other.transform.tag == "Goal") {
				isdeleted = false;
			}
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if (this.gameObject.transform.tag == "CarryBlock") {
			if (other.transform.tag == "CantPut" || other.transform.tag == "Block" || other.transform.tag == "Field"|| other.transform.tag == "Goal") {
				isdeleted = false;
			}
		}
	}
}

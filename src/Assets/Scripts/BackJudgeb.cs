/*
 * Mirrors BackJudgea but writes backblockb on the parent BackJudge. The flag is set while this
 * trigger overlaps a "Block" or "Field", and cleared when that overlap ends or another collider is
 * reported.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackJudgeb:MonoBehaviour{

	void Start () {
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "Block" || other.tag == "Field") {
			this.gameObject.GetComponentInParent<BackJudge> ().backblockb = true;
		} else {
			this.gameObject.GetComponentInParent<BackJudge> ().backblockb = false;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Block" || other.tag == "Field") {
			this.gameObject.GetComponentInParent<BackJudge> ().backblockb = false;
		}
	}
}

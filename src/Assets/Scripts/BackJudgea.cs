/*
 * A child trigger that tells its parent BackJudge, through backblocka, whether it overlaps an
 * object tagged "Block" or "Field". BackJudgeb does the same for backblockb.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackJudgea:MonoBehaviour{

	void Start () {
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "Block" || other.tag == "Field") {
			this.gameObject.GetComponentInParent<BackJudge> ().backblocka = true;
		} else {
			this.gameObject.GetComponentInParent<BackJudge> ().backblocka = false;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Block" || other.tag == "Field") {
			this.gameObject.GetComponentInParent<BackJudge> ().backblocka = false;
		}
	}
}

/*
 * CameraPos is an empty component. BlockOtherObjJudge sits on a child sensor of a block and drives
 * the parent's Gravity.gravity flag. It turns gravity off while something solid touches the sensor
 * and on otherwise, and it disables its own collider while the parent is being carried.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraPos:MonoBehaviour{
	public CameraPos(){
	}
	void Start(){
	}
	void FixedUpdate(){
	}

}
public class BlockOtherObjJudge : MonoBehaviour{
	public bool is_gravity;
	bool supported;

	void Start(){
	}

	void Update(){
		// While the parent is tagged "CarryBlock", the sensor is off and gravity is forced on, so
		// a block that has just been dropped falls until support is detected.
		if (transform.parent.tag == "CarryBlock") {
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			this.gameObject.GetComponentInParent<Gravity> ().gravity = true;
		} else {
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
			if(is_gravity && !this.gameObject.GetComponentInParent<Gravity> ().gravity){
				this.gameObject.GetComponentInParent<Gravity> ().gravity = true;
			}
			// is_gravity becomes true only at the end of the first frame in which the parent is
			// not carried, so the re-enable above applies from the second such frame onward.
			is_gravity = true;
		}
	}
	void FixedUpdate(){
		// supported is reset every physics step. An earlier solid contact in the same step then
		// stops a later non-solid contact from turning gravity back on.
		supported = false;
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "Field" || other.tag == "Block" || other.tag == "CarryBlock" || other.tag == "Charactor" || other.tag == "Enemy") {
			this.gameObject.GetComponentInParent<Gravity> ().gravity = false;
			supported = true;
		} else if (!supported) {
			this.gameObject.GetComponentInParent<Gravity> ().gravity = true;
		}

	}
	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Field" || other.tag == "Block" || other.tag == "CarryBlock" || other.tag == "Charactor" || other.tag == "Enemy") {
			this.gameObject.GetComponentInParent<Gravity> ().gravity = true;
		}
	}
}

/*
 * A support sensor under a block. hit is set while it overlaps a block, field or carried block,
 * and holds for a few physics steps after the last overlap. When this sensor has no hit and no
 * sibling "UnderblockJudge" reports one, the parent's gravity is turned on. When this sensor has a
 * hit and the parent's Gravity has recorded a collision, gravity is turned off and the collision
 * flag is consumed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Underblockjudge : MonoBehaviour{
	bool otherhit;
	public bool hit;
	int count=3;
    void FixedUpdate(){
		if (hit == false) {
			// otherhit holds the result of the last sibling visited. With no sibling it keeps its
			// earlier value, which is false at first.
			foreach (Transform child in this.gameObject.transform.parent) {
				if (child.name == "UnderblockJudge") {
					if (child.gameObject != this.gameObject) {
						if (child.gameObject.GetComponent<Underblockjudge> ().hit) {
							otherhit = true;
						} else {
							otherhit = false;
						}
					}
				}
			}
			if (otherhit == false) {
				this.gameObject.transform.parent.GetComponent<Gravity> ().gravity = true;
			} 
		} else if (this.gameObject.transform.parent.GetComponent<Gravity> ().hit) {
			this.gameObject.transform.parent.GetComponent<Gravity> ().hit = false;
			this.gameObject.transform.parent.GetComponent<Gravity> ().gravity = false;
		}
		// Each overlap resets count to 3. After the last overlap it takes three steps to reach 0,
		// and hit clears on the step after that.
		if (count > 0) {
			count--;
		} else if (count == 0) {
			hit = false;
		}

    }
	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "Block" || other.tag == "Field" || other.tag == "CarryBlock") {
			hit = true;
			count = 3;
		} 
	}

}

/*
 * A sensor on a spring block that records which character or enemy landed on it. It starts the
 * parent's "shrink" animation when the lander's parent is more than half a unit above the spring.
 * It copies its parent's tag every physics step, so it only reacts once the block is placed as
 * "Block" or "Field". Unless Ground is set, it pauses the parent animator while the block is
 * carried.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpringJudge : MonoBehaviour {
	public GameObject chara;
	public bool Ground;

	void Start () {

	}
	void FixedUpdate(){
		if (Ground == false) {
			if (this.gameObject.GetComponentInParent<CarryBlock> ().iscarrying) {
				this.gameObject.GetComponentInParent<Animator> ().enabled = false;
			} else {
				this.gameObject.GetComponentInParent<Animator> ().enabled = true;
			}
		}
		this.gameObject.transform.tag = this.gameObject.transform.parent.tag;
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (this.gameObject.transform.tag == "Block" || this.gameObject.transform.tag == "Field") {
			Debug.Log (other.name);
			if (other.name == "GroundJudge" || other.name == "EnemyGroundJudge") {
				// For example, with the spring at y = 2, a lander at 2.6 triggers shrink and one
				// at 2.4 does not, but chara is recorded in both cases.
				if (other.gameObject.transform.parent.position.y > transform.parent.position.y + 0.5f)  {
					GetComponentInParent<Animator>().SetBool("shrink",true);
				}
				chara = other.gameObject.transform.parent.gameObject;
			}
		}
	}
}

/*
 * Controls falling for blocks and fields. The gravity flag, set by sensor scripts such as
 * BlockOtherObjJudge and Underblockjudge, chooses between a dynamic and a kinematic Rigidbody2D.
 * Downward speed is capped at 6. Positions are snapped: x to the grid while falling, and y to
 * tenths while kinematic. A carried block is kinematic and its under-block sensors are switched
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gravity : MonoBehaviour{
	public bool gravity;
	Rigidbody2D rb;
	Vector3 pos;
	public bool hit;

	void Start(){
		rb = this.gameObject.GetComponent<Rigidbody2D> ();
	}
	void FixedUpdate(){
		Vector2 velo = this.gameObject.GetComponent<Rigidbody2D> ().velocity;
		// Caps the downward speed at 6 units per second.
		if (velo.y <= -6) {
			velo = this.gameObject.GetComponent<Rigidbody2D> ().velocity;
			velo.y = -6;
			this.gameObject.GetComponent<Rigidbody2D> ().velocity = velo;
		}
		if (transform.tag == "Block") {
			foreach (Transform child in transform) {
				if (child.name == "UnderblockJudge") {
					// Under-block sensors are active on placed blocks and switched off while
					// carried, so a held block never reports support.
					child.gameObject.SetActive (true);
				}
			}
			if (gravity) {
				PositionXFix ();
			}
			PositionYFix ();
			rb.isKinematic = gravity ? false : true;

		}else if (transform.tag == "CarryBlock") {
			foreach (Transform child in transform) {
				if (child.name == "UnderblockJudge") {
					child.gameObject.SetActive (false);
				}
			}
			rb.isKinematic = true;
		}else if (transform.tag == "Field") {
			PositionYFix ();
			rb.isKinematic = gravity ? false : true;
		}
		// Anything below y = -70 is frozen in place.
		if (this.gameObject.transform.position.y < -70) {
			rb.isKinematic = true;
		}
	}
	/// <summary>
	/// Removes the half-unit offset, rounds, then reapplies the offset. For example, x = 2.3 with
	/// leftoffset becomes 2.8, rounds to 3, and ends at 2.5. This needs a CarryBlock on the same
	/// object.
	/// </summary>
	void PositionXFix(){
		pos = this.gameObject.transform.position;
		if (this.gameObject.GetComponent<CarryBlock>().leftoffset) {
			pos.x += 0.5f;
		} else if (this.gameObject.GetComponent<CarryBlock>().rightoffset) {
			pos.x -= 0.5f;
		}
		pos.x = Mathf.Round (pos.x);
		if (this.gameObject.GetComponent<CarryBlock>().leftoffset) {
			pos.x -= 0.5f;
		} else if (this.gameObject.GetComponent<CarryBlock>().rightoffset) {
			pos.x += 0.5f;
		}
		this.gameObject.transform.position = pos;
	}
	void PositionYFix(){
		pos = this.gameObject.transform.position;
		// Only kinematic bodies are snapped to tenths, for example 1.04 becomes 1.0. The flag read
		// here is the one left from the previous step, because it is set after this call.
		if (this.gameObject.GetComponent<Rigidbody2D> ().isKinematic) {
			pos.y *= 10;
			pos.y = Mathf.Round (pos.y);
			pos.y /= 10;
		}
		this.gameObject.transform.position = pos;
	}
	/// <summary>
	/// Any collision freezes the body and sets hit, which Underblockjudge consumes to turn gravity
	/// off.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other){
		rb.isKinematic = true;
		hit = true;
	}
}

/*
 * Reparents any object named Story3_ribon(Clone) that stays in this trigger, so it then moves with
 * this object.
 */
using UnityEngine;

public class storybirdmove : MonoBehaviour
{
	bool moveup;
	Vector2 pos;

	// Use this for initialization
	void Start ()
	{
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject.name == "Story3_ribon(Clone)") {
			other.gameObject.transform.parent = this.gameObject.transform;
		}
	}
}

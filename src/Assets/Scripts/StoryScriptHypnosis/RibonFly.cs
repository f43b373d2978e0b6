/*
 * Once an object named tatsumaki touches it, spins 5 degrees per physics step and flies along a
 * parabola: x grows 0.045, y grows v_y, and v_y drops 0.0005, so the rise peaks after 150 steps.
 */
using UnityEngine;

public class RibonFly : MonoBehaviour
{
	Vector3 rot;
	Vector3 pos;
	float a_y;
	float v_y;
	bool is_hit;

	// Use this for initialization
	void Start ()
	{
		pos = this.gameObject.transform.position;
		a_y = -0.0005f;
		v_y = 0.075f;
	}
	
	void FixedUpdate ()
	{
		if (is_hit) {
			this.gameObject.transform.Rotate (new Vector3 (0f, 0f, 5f));
			pos.x += 0.045f;
			pos.y += v_y;
			v_y += a_y;
			this.gameObject.transform.position = pos;
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (other.name == "tatsumaki") {
			is_hit = true;
		}
	}
}

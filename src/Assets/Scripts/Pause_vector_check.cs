/*
 * Keeps the public active flag for one arrow direction in step with the matching edge flag of the
 * SwipeControll component on MoveCamera.
 */
using UnityEngine;

public class VectorActive : MonoBehaviour
{
	public enum Vectoractive{ up, down, left, right };
	public Vectoractive vectoractive;
	GameObject movecam;
	public bool active;

	// Use this for initialization
	void Start ()
	{
		movecam = GameObject.Find ("MoveCamera");
	}

	// Update is called once per frame
	void Update ()
	{
		// Each case works the same way: active is false when that direction's edge flag is true
		// and true otherwise, and Flash_vector reads it to decide which arrows blink.
		switch (vectoractive) {
		case Vectoractive.left:
			if (movecam.GetComponent<SwipeControll> ().edge_left == true) {
				active = false;
			} else {
				active = true;
			}
			break;
		case Vectoractive.right:
			if (movecam.GetComponent<SwipeControll> ().edge_right == true) {
				active = false;
			} else {
				active = true;
			}
			break;
		case Vectoractive.up:
			if (movecam.GetComponent<SwipeControll> ().edge_up == true) {
				active = false;
			} else {
				active = true;
			}
			break;
		case Vectoractive.down:
			if (movecam.GetComponent<SwipeControll> ().edge_down == true) {
				active = false;
			} else {
				active = true;
			}
			break;	
		}
	}
}

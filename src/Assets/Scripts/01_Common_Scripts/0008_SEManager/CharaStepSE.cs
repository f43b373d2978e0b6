/*
 * Plays the stepse clip through this object's SEManager whenever ShotStepSE is invoked.
 */
using UnityEngine;

public class CharaStepSE : MonoBehaviour {
	public AudioClip stepse;

	// Use this for initialization
	void Start () {
	
	}

	void ShotStepSE(){
		gameObject.GetComponent<SEManager>().SEShot(stepse);
	}
}

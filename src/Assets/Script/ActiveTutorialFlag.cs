/*
 * Activates the assigned flag object when something tagged Charactor enters this trigger.
 */
using UnityEngine;

public class ActiveTutorialFlag : MonoBehaviour {

	public GameObject flag;

	// Use this for initialization
	void Start () {
	
	}

	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Charactor") {
			flag.SetActive (true);
		}
	}
}

/*
 * A one-shot trigger: when the character enters, it can clear TutorialUI-tagged children of
 * GameUI, then spawns each TutorialObj_in prefab under GameUI and destroys itself.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	GameObject GameUI;

	public GameObject[] TutorialObj_in;
	public bool TutorialObj_out;

	// Use this for initialization
	void Start () {
		GameUI = GameObject.Find ("GameUI");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Charactor") {

			if (TutorialObj_out) {

				foreach (Transform child in GameUI.transform) {
					if (child.tag == "TutorialUI") {
						Destroy (child.gameObject);
					}
				}
			}

			foreach(GameObject tutoobj in TutorialObj_in) {
				GameObject TO = Instantiate (tutoobj) as GameObject;

				Vector3 now_pos = TO.transform.position;
				Vector3 now_sca = TO.transform.localScale;
			
				TO.transform.parent = GameUI.transform;
				// Reapplying the prefab's position and scale as local values keeps its layout
				// relative to GameUI after reparenting.
				TO.transform.localPosition = now_pos;
				TO.transform.localScale = now_sca;
			}

			Destroy (this.gameObject);

		}


	}
}

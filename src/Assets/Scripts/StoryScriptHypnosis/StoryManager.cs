/*
 * On the first Charactor contact after the count condition holds, optionally destroys Chara's
 * StoryObj children, then attaches a copy of each TutorialObj_in prefab to Chara.
 */
using UnityEngine;

public class StoryManager : MonoBehaviour
{
	public GameObject Chara;
	public GameObject[] TutorialObj_in;
	public bool TutorialObj_out;
	public int apcount;
	CharactorSpeedManager csm;
	bool is_called;
	bool flagon;

	// Use this for initialization
	void Start ()
	{
		csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
	}

	void OnTriggerStay2D (Collider2D other)
	{		
		if (apcount == 0) {
			flagon = true;
		} else if (apcount > 0 && csm.count == apcount) {
			flagon = true;
		}

		if (flagon == true && is_called == false && other.tag == "Charactor") {
			if (TutorialObj_out == true) {
				foreach (Transform child in Chara.transform) {
					if (child.tag == "StoryObj") {
						Destroy (child.gameObject);
					}
				}
			}

			foreach (GameObject obj in TutorialObj_in) {
				// Each copy's prefab position and scale are reapplied as local values after
				// reparenting, so they become offsets from Chara rather than world coordinates.
				GameObject add = Object.Instantiate (obj);
				Vector3 pos = add.transform.position;
				Vector3 scale = add.transform.localScale;
				add.transform.parent = Chara.transform;
				add.transform.localPosition = pos;
				add.transform.localScale = scale;
			}
			is_called = true;
		}
	}
}

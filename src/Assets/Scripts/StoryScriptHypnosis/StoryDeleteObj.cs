/*
 * Destroys delobj once, when any collider stays in the trigger and delcount is 0 or equals the
 * sibling CharactorSpeedManager's count.
 */
using UnityEngine;

public class StoryDeleteObj : MonoBehaviour
{
	CharactorSpeedManager csm;
	public int delcount;
	bool is_called;
	public GameObject delobj;

	// Use this for initialization
	void Start ()
	{
		csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (delcount == 0 || (delcount > 0 && csm.count == delcount)) {
			if (is_called == false) {
				is_called = true;
				Destroy (delobj);
			}
		}
	}
}

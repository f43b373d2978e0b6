/*
 * While the count condition holds and a Charactor-tagged collider stays inside, each call lowers
 * BGM volume by 0.005, so a full volume of 1 reaches silence after 200 calls.
 */
using UnityEngine;

public class StoryBGMFadeOut : MonoBehaviour
{
	public int apcount;
	public GameObject BGM;
	CharactorSpeedManager csm;
	bool is_called;
	bool flagon;

	// Use this for initialization
	void Start ()
	{
		csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
		is_called = false;
	}

	void OnTriggerStay2D (Collider2D other)
	{		
		if (apcount == 0) {
			flagon = true;
		} else if (apcount > 0 && csm.count == apcount) {
			flagon = true;
		}

		if (flagon == true && is_called == false && other.tag == "Charactor") {
			Time.timeScale = 1f;
			BGM.GetComponent<AudioSource> ().volume -= 0.005f;
		}
	}
}

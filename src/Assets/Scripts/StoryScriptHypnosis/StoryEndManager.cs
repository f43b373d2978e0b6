/*
 * Ends the story once: on the first qualifying Charactor contact it sets WatchStory7 and fades to
 * Credit over 2.9 seconds, or returns to Lastscene if already watched.
 */
using UnityEngine;

public class StoryEndManager : MonoBehaviour
{
	public int apcount;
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
		// apcount 0 fires on first contact; a positive apcount waits for that exact sibling count
		// value.
		if (apcount == 0) {
			flagon = true;
		} else if (apcount > 0 && csm.count == apcount) {
			flagon = true;
		}

		if (flagon == true && is_called == false && other.tag == "Charactor") {
			is_called = true;
			Time.timeScale = 1f;
			if (PlayerPrefs.GetInt ("WatchStory7") == 0) {
				PlayerPrefs.SetInt ("WatchStory7", 1);
				FadeManager.Instance.LoadLevel ("Credit", 2.9f);
			} else {
				FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 0.35f);
			}
		}
	}
}

/*
 * Back button handler: plays the click sound, resets time scale to 1 so the fade can advance, then
 * loads the scene recorded for returning.
 */
using UnityEngine;

public class Scenetoback : MonoBehaviour
{
	SEManager semanager;

	// Use this for initialization
	void Start ()
	{
		semanager = this.gameObject.GetComponent<SEManager> ();
	}

	public void Gotoback ()
	{
		semanager.ClickSE ();
		Time.timeScale = 1f;
		if (Application.loadedLevelName == "StorySelect") {
			FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Back_StorySelect"), 0.35f);
		} else if (Application.loadedLevelName == "Story7") {
			// The first exit from Story7 sets WatchStory7 and goes to Credit with a 2.9 second
			// fade; later exits return to Lastscene.
			if (PlayerPrefs.GetInt ("WatchStory7") == 0) {
				PlayerPrefs.SetInt ("WatchStory7", 1);
				FadeManager.Instance.LoadLevel ("Credit", 2.9f);
			} else {
				FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 0.35f);
			}
		} else if (Application.loadedLevelName == "Credit") {
			FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 3f);
		} else {
			FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 0.35f);
		}
	}
}

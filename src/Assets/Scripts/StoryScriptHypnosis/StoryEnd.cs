/*
 * When a Charactor-tagged collider enters, resets time scale and fades to Lastscene, over 3
 * seconds from Credit and 0.35 otherwise.
 */
using UnityEngine;

public class StoryEnd : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
	    if (other.tag == "Charactor") {
			Time.timeScale = 1f;
			if (Application.loadedLevelName == "Credit") {
				FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 3f);
			} else {
				FadeManager.Instance.LoadLevel (PlayerPrefs.GetString ("Lastscene"), 0.35f);
			}
	    }
	}
}

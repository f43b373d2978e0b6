/*
 * Shows the on sprite while saved mute is 0 and off while it is 1; any other value leaves the
 * sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeakerChange : MonoBehaviour
{
	public Sprite on;
	public Sprite off;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void FixedUpdate ()
	{
		if (PlayerPrefs.GetInt ("mute") == 0) {
			this.gameObject.GetComponent<Image> ().sprite = on;
		} else if (PlayerPrefs.GetInt ("mute") == 1) {
			this.gameObject.GetComponent<Image> ().sprite = off;
		}
	}
}

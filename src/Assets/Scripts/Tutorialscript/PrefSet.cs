/*
 * At start, sets World and Stage to 1 when they are unset or 0.
 */
using UnityEngine;

public class PrefSet : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("World") == 0) {
			PlayerPrefs.SetInt ("World", 1);
		}
		if (PlayerPrefs.GetInt ("Stage") == 0) {
			PlayerPrefs.SetInt ("Stage", 1);
		}
	}
}

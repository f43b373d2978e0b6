/*
 * Prefreset wipes all saved preferences, then sets World and Stage to 1, since after DeleteAll
 * both read as 0.
 */
using UnityEngine;

public class PrefReset : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}

    public void Prefreset()
    {
        PlayerPrefs.DeleteAll();
		if (PlayerPrefs.GetInt ("World") == 0) {
			PlayerPrefs.SetInt ("World", 1);
		}
		if (PlayerPrefs.GetInt ("Stage") == 0) {
			PlayerPrefs.SetInt ("Stage", 1);
		}
    }
}

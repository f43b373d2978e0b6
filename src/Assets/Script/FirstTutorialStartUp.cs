/*
 * Records a StartUp value of 1 when the stored value is missing or 0.
 */
using UnityEngine;

public class FirstTutorialStartUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("StartUp") == 0)
        {
            PlayerPrefs.SetInt("StartUp", 1);
        }        
	}
}

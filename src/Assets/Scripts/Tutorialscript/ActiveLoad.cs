/*
 * At start, activates dlback and bundlemanager only when the saved StartUp value is 1.
 */
using UnityEngine;

public class ActiveLoad : MonoBehaviour
{
	public GameObject bundlemanager;
	public GameObject dlback;

	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.GetInt("StartUp") == 1){
			dlback.SetActive (true);
			bundlemanager.SetActive(true);
		}
	}
}

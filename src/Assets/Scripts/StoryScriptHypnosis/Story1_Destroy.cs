/*
 * RiceDestroy destroys the scene object named story_onigiri.
 */
using UnityEngine;

public class Story1_Destroy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	void RiceDestroy ()
	{
		GameObject rice = GameObject.Find ("story_onigiri");
		Destroy (rice);
	}
}

/*
 * While any collider stays in this trigger, copies s_point and e_point into the StoryCameraPos on
 * MainCamera, which uses them as its horizontal follow limits.
 */
using UnityEngine;

public class CameraStartChange : MonoBehaviour
{
	GameObject MainCamera;
    public float s_point;
    public float e_point;

	// Use this for initialization
	void Start ()
	{
		MainCamera = GameObject.Find ("MainCamera");
	}

	void Update ()
	{
	}

	void OnTriggerStay2D (Collider2D other)
	{
		MainCamera.GetComponent<StoryCameraPos> ().startpoint = s_point;
		MainCamera.GetComponent<StoryCameraPos> ().endpoint = e_point;
	}
}

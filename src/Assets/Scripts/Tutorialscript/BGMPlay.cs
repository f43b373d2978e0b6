using UnityEngine;

public class BGMPlay : MonoBehaviour
{
	GameObject player;
	public GameObject BGM;
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		// BGM begins playing when this object starts.
		BGM.GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

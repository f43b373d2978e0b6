using UnityEngine;
using UnityEngine.UI;

public class UI_BlockCount : MonoBehaviour {

	public int blocknumber;

	GameObject player;

	stagedata sd;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		


	}
	
	// Update is called once per frame
	void Update () {
		sd = player.GetComponent<stagedata> ();

		// Reloaded every frame to follow stagedata. A "button_<n>" sprite is needed for every
		// count value.
		Sprite sp = Resources.Load<Sprite> ("button_" + sd.num [blocknumber]);

		this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = sp;

	}
}

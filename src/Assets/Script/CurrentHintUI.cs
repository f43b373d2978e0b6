using UnityEngine;
using UnityEngine.UI;

public class CurrentHintUI : MonoBehaviour {

	GameObject manager;

	int currenthint;


	// Use this for initialization
	void Start () {
	
		// The parent must carry a MenuManager.
		manager = transform.parent.gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
		currenthint = manager.GetComponent<MenuManager> ().watchnum;
		// Reloaded every frame so the image follows watchnum. A "hint_<n>" sprite is needed for
		// each count.
		this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite> ("hint_" + currenthint);
	}
}

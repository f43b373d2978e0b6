/*
 * While FadeManager reports a scene change, disables the children on layer 4: their Button's
 * interactable flag when button is set, otherwise their EventTrigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIinteractable : MonoBehaviour
{
	GameObject FadeManager;
	public bool button;
	// Use this for initialization
	void Start ()
	{
		// The lookup is by name, so the persistent fader must keep the object name FadeManager.
		FadeManager = GameObject.Find ("FadeManager");
	}

	// Update is called once per frame
	void Update ()
	{
		if (FadeManager.GetComponent<FadeManager> ().SceneChange == true) {
			foreach (Transform child in this.gameObject.transform) {
				if (child.gameObject.layer == 4) {
					if (button == true) {
						child.GetComponent<Button> ().interactable = false;
					} else {
						child.GetComponent<EventTrigger> ().enabled = false;
					}
				}
			}
		}
	}
}

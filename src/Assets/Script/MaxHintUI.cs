/*
 * Shows the sprite for the total hint count, taken from the children of the Hint-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxHintUI : MonoBehaviour {

	GameObject hints;

	int maxhint;

	// Use this for initialization
	void Start () {
		hints = GameObject.FindWithTag ("Hint");
		maxhint = hints.transform.childCount;
		this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite> ("hint_" + maxhint);
	}
}

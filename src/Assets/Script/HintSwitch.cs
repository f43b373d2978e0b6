/*
 * Toggles the display of unlocked hints. Start reads the watched count and saved hint order from
 * PlayerPrefs. Update dims or lights the switch image and, on the frame after on_switch changes,
 * shows or hides the hint display and sets on_hint on the first watchnum blocks. With no hints
 * watched, the switch stays invisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintSwitch : MonoBehaviour {

	public GameObject hint;

	public GameObject[] hintblock;
	public int[] hintnumber;

	public int watchnum;

	public bool on_switch;
	bool pre_switch;

	bool is_called;

	GameObject hint_display;
	// Use this for initialization
	void Start () {
		hint = GameObject.FindWithTag ("Hint");

		hint_display = transform.parent.FindChild ("Hint_display").gameObject;

		hintblock = new GameObject[hint.transform.childCount];
		hintnumber = new int[hint.transform.childCount];

		watchnum = PlayerPrefs.GetInt ("WatchHintcount");

		for (int i = 0; i < hint.transform.childCount; i++) {
			hintblock [i] = hint.transform.GetChild (i).gameObject;
			// With watchnum 0, no order is saved yet, so hintnumber stays zeroed until
			// HintPublishTrigger's shuffle fills it.
			if (watchnum != 0) {
				hintnumber [i] = PlayerPrefs.GetInt ("Hintnumber" + i);
			}
		}

		hint_display.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		if (watchnum == 0) {
			Image image = this.gameObject.GetComponent<Image> ();
			image.color = new Color (1, 1, 1, 0);
			hint_display.SetActive (false);
		} else {
			if (on_switch) {
				
				Image image = this.gameObject.GetComponent<Image> ();
				image.color = new Color (1, 1, 1, 1);
				if (is_called) {
					hint_display.SetActive (true);
					for (int i = 0; i < watchnum; i++) {
						hintblock [hintnumber [i]].GetComponent<HintBlockScript> ().on_hint = true;
					}
					is_called = false;
				}
			} else {
				
				Image image = this.gameObject.GetComponent<Image> ();
				image.color = new Color (1, 1, 1, 0.4f);
				if (is_called) {
					hint_display.SetActive (false);
					for (int i = 0; i < watchnum; i++) {
						hintblock [hintnumber [i]].GetComponent<HintBlockScript> ().on_hint = false;
					}
					is_called = false;
				}
			}

			// Detecting the change here makes the show or hide run once, on the next Update,
			// rather than every frame.
			is_called = pre_switch != on_switch ? true : false;
		
			pre_switch = on_switch;
		}
	}

	/// <summary>
	/// Update notices the flip on its next run and applies it on the run after that.
	/// </summary>
	public void HintSwitchChange () {
		on_switch = on_switch ? false : true;
	}
}

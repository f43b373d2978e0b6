/*
 * Sets this stage's clear mark from the saved "Item" value for the stage number taken from the
 * parent StageSudden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearMark : MonoBehaviour {
	int stagenum;
	public Sprite p_clear;
	public Sprite n_clear;
	// Use this for initialization
	void Start () {
		//ステージ数を記録
		stagenum = gameObject.GetComponentInParent<StageSudden>().Stagenum;
		//初めてのステージならmarkを表示しない
		if (PlayerPrefs.GetInt ("Item" + stagenum) == 0) {
			// A saved value of 0, which is also what an unset key reads as, hides the mark.
			gameObject.SetActive (false);
		} else if (PlayerPrefs.GetInt ("Item" + stagenum) == 1) {
			// A value of 1 shows n_clear and 2 shows p_clear; any other nonzero value keeps the
			// sprite set in the scene.
			gameObject.GetComponent<Image> ().sprite = n_clear;
		} else if (PlayerPrefs.GetInt ("Item" + stagenum) == 2) {
			gameObject.GetComponent<Image> ().sprite = p_clear;
		}
	}
}

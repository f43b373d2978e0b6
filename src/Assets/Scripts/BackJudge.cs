/*
 * Combines the two flags written by the BackJudgea and BackJudgeb child triggers. Each physics
 * step, backblock becomes true only when both flags are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackJudge : MonoBehaviour {
	public bool backblocka;
	public bool backblockb;
	public bool backblock;
	void Start () {
		backblocka = false;
		backblockb = false;
	}
	void FixedUpdate() {
		if (backblocka && backblockb) {
			backblock = true;
		} else {
			backblock = false;
		}
	}
}

/*
 * When the character enters, sends the named tutorial block two units down through its
 * AutoMoveBlock.
 */
using UnityEngine;

public class MoveTutorialBlock : MonoBehaviour {

	public int countdown;

	public Vector2 pos;

	public int moveblocknumber;

	// Use this for initialization
	void Start () {
	
	}

	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Charactor") {

            GameObject blo = GameObject.Find("TutorialBlock" + moveblocknumber);
            // Replacing automove also drops any rightward steps still pending.
            blo.GetComponent<AutoMoveBlock>().automove = new Vector2(0, 2f);  
 		}
	}
}

/*
 * Plays se once through the SEManager on or above the Charactor-tagged object, when any collider
 * stays and shotcount is 0 or equals the sibling count.
 */
using UnityEngine;

public class StorySeShot : MonoBehaviour
{
	public AudioClip se; 
	GameObject Chara;
	CharactorSpeedManager csm;
	public int shotcount;
	bool is_called;
   

	// Use this for initialization
	void Start ()
	{
	    csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
		Chara = GameObject.FindWithTag ("Charactor");
	}
    
	void OnTriggerStay2D (Collider2D other)
	{
		if (shotcount == 0 || (shotcount > 0 && csm.count == shotcount)) {
			if (is_called == false) {
				is_called = true;
				Chara.gameObject.GetComponentInParent<SEManager> ().SEShot (se); 
			}
		}
	}
}

/*
 * Once the count condition holds and a Charactor-tagged collider stays in the trigger, sets every
 * onanimation bool true and every offanimation bool false on Chara's Animator, then applies
 * animationspeed, only once.
 */
using UnityEngine;

public class StoryAnimationManager : MonoBehaviour
{
	public GameObject Chara;
	public string[] onanimation;
	public string[] offanimation;
	public float animationspeed;
	public int apcount;
	CharactorSpeedManager csm;
	bool is_called;
	bool flagon;

	// Use this for initialization
	void Start ()
	{
		csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
		is_called = false;
	}

	void OnTriggerStay2D (Collider2D other)
	{		
		// apcount 0 fires on first contact; a positive apcount waits for that exact sibling count,
		// and flagon stays set afterwards.
		if (apcount == 0) {
			flagon = true;
		} else if (apcount > 0 && csm.count == apcount) {
			flagon = true;
		}

		if (flagon == true && is_called == false && other.tag == "Charactor") {
			foreach (string anime in onanimation) {
				Onanime (anime);
			}
			foreach (string anima in offanimation) {
				Offanime (anima);
			}
			Chara.GetComponent<Animator> ().speed = animationspeed;
			is_called = true;
		}
	}

	void Onanime (string i)
	{
		Chara.GetComponent<Animator> ().SetBool (i, true);
	}

	void Offanime (string i)
	{
		Chara.GetComponent<Animator> ().SetBool (i, false);
	}
}

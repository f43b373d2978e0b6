/*
 * Reverses Chara's Move vector once, on the physics step where the sibling CharactorSpeedManager's
 * count equals rotatetime; is_called blocks further flips.
 */
using UnityEngine;

public class CharactorChangeRotate : MonoBehaviour
{
	CharactorSpeedManager csm;
	public GameObject Chara;
	public int rotatetime;
	bool is_called;

	// Use this for initialization
	void Start ()
	{
		csm = this.gameObject.GetComponent<CharactorSpeedManager> ();
	}
	
	void FixedUpdate ()
	{
		if (csm.count == rotatetime && is_called == false) {
			is_called = true;
			Chara.GetComponent<Move> ().vec *= -1;
		}
	}
}

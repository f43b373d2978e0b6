/*
 * Slides the parent 0.05 left each physics step and swaps this sprite between t1 and t2 every 3
 * steps.
 */
using UnityEngine;

public class tatsumakianimation : MonoBehaviour
{
	public Sprite t1;
	public Sprite t2;
	Sprite sp;
	Vector2 pos;
	int countdown;

	// Use this for initialization
	void Start ()
	{
		countdown = 3;
		sp = this.gameObject.GetComponent<SpriteRenderer> ().sprite;
		pos = this.gameObject.transform.parent.position;
	}
	
	void FixedUpdate ()
	{
		pos.x -= 0.05f;
		this.gameObject.transform.parent.position = pos;
		countdown -= 1;
		if (countdown == 0) {
			// A starting sprite other than t1 becomes t1 on the first swap.
			sp = sp == t1 ? t2 : t1;
			countdown = 3;
		}
		this.gameObject.GetComponent<SpriteRenderer> ().sprite = sp;
	}
}

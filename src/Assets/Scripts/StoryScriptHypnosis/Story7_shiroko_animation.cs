/*
 * story_goaljump sets this object's Rigidbody2D velocity straight up at 3.5.
 */
using UnityEngine;

public class Story7_shiroko_animation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	void story_goaljump ()
	{
		this.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 3.5f);
	}
}

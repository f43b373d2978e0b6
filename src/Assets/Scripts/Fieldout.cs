/*
 * Marks an object as dead when its child collider named "ObjectJudge" enters this trigger, by
 * setting is_death on the DeathJudge above it.
 */
using UnityEngine;

public class Fieldout : MonoBehaviour
{
	//=============================
	//
	//初期化
	//
	//=============================
	void Start()
	{
	}

	//=============================
	//
	//トリガーエンター
	//
	//=============================
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "ObjectJudge")
		{
			other.GetComponentInParent<DeathJudge>().is_death = true;
		}
	}
}

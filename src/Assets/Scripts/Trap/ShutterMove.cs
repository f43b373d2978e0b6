/*
 * Once the ButtonPush among its parent's children is on, slides the shutter 0.2 units per physics
 * step. The direction comes from the sign of vec, with x checked before y. Child "Shutter1",
 * "Shutter2" and so on are hidden as each whole unit is passed, and after length units the object
 * destroys itself.
 */
using UnityEngine;

public class ShutterMove : MonoBehaviour
{
	public int length;
	public Vector2 vec;
	private Vector2 pos;
	private float movedis;

	//====================================
	//
	//初期化
	//
	//====================================
	void Start()
	{
		pos = gameObject.transform.position;
	}

	//====================================
	//
	//更新
	//
	//====================================
	void FixedUpdate()
	{
		if (gameObject.transform.parent.GetComponentInChildren<ButtonPush>().on_switch)
		{
			MoveAnimation();
		}
		if (movedis >= (float)length)
		{
			Destroy(gameObject);
		}
	}

	//====================================
	//
	//シャッターオブジェクトのアニメーション
	//
	//====================================
	//動かすアニメーション
	void MoveAnimation()
	{
		if (vec.x > 0)
		{
			pos.x += 0.2f;
		}
		else if (vec.x < 0)
		{
			pos.x -= 0.2f;
		}
		else if (vec.y > 0)
		{
			pos.y += 0.2f;
		}
		else if (vec.y < 0)
		{
			pos.y -= 0.2f;
		}
		gameObject.transform.position = pos;
		movedis += 0.2f;
		// FloorToInt never exceeds movedis, so from 1.0 onward this runs every step and hides the
		// child for the current whole unit. For example, at 1.4 that is Shutter1.
		if (Mathf.FloorToInt(movedis) <= movedis && movedis >= 1.0f)
		{
			DeleteShutter(Mathf.FloorToInt(movedis));
		}
	}
	//子オブジェクトのシャッターを消すアニメーション
	void DeleteShutter(int x)
	{
		gameObject.transform.FindChild("Shutter" + x).gameObject.SetActive(false);
	}
}

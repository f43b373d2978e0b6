/*
 * Every physics step in which the player's mode is game, puts the around camera back to its stored
 * first position and size and sets its depth to -3. AroundEnd also calls Activefalse directly when
 * it opens the menu.
 */
using UnityEngine;

public class DeleteObj : MonoBehaviour
{
	GameObject player;
	GameObject AroundCamera;
	//=============================
	//
	//初期化
	//
	//=============================
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		AroundCamera = GameObject.Find("AroundCamera");

	}

	//=============================
	//
	//更新
	//
	//=============================
	void FixedUpdate()
	{
		if (player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.game)
		{
			Activefalse();
		
		}
	}
	//アクティブを変更する
	public void Activefalse()
	{
		AroundCamera.GetComponent<Camera>().depth = -3;
		AroundCamera.gameObject.transform.position = AroundCamera.GetComponent<MoveAroundCamera>().firstpos;
		AroundCamera.GetComponent<Camera>().orthographicSize = AroundCamera.GetComponent<MoveAroundCamera>().firstsize;
	}
}

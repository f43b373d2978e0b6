/*
 * Lets the player drag new blocks out of a stock kept per block type. CreateBlock spawns the
 * tapped type under the touch point, takes one from the matching stagedata.num count and marks it
 * as carried. FixedUpdate ends the carry when the mouse button is up. If the pointer is then in
 * the delete zone (tracked through PointEnter/PointExit), DeleteBlock destroys the carried block
 * and returns it to the stock. Block0 and stagedata.num are indexed by the same block number.
 */
using UnityEngine;

public class TapJudge : MonoBehaviour
{
	public GameObject[] Block0;				//ブロック１
	public GameObject CarryBlock;
	public int catchnumber;
	Vector3 clickPosition;					//クリックした位置
	public bool iscarrying;					//運んでいるか
	GameObject MainCamera;
	GameObject AroundCamera;
	GameObject Player;
	GameMode gm;
	public bool indeletezone;
	//------------------------------------------
	//
	//初期化
	//
	//------------------------------------------
	void Start()
	{
		Player = GameObject.FindWithTag("Player");
		AroundCamera = GameObject.Find("AroundCamera");
		gm = gameObject.GetComponent<GameMode>();
		iscarrying = false;
		indeletezone = false;
	}

	//------------------------------------------
	//
	//更新
	//
	//------------------------------------------
	void FixedUpdate()
	{
		if (Input.GetMouseButton(0) == false)
		{
			// DeleteBlock can only run on the first physics step after release, because iscarrying
			// is cleared right after.
			if (indeletezone && iscarrying)
			{
				DeleteBlock();
			}
			iscarrying = false;
		}
	}
	//------------------------------------------
	//
	//ブロック作成
	//
	//------------------------------------------
	public void CreateBlock(int num)
	{
		if (gm.gamemode == GameMode.Gamemode.game || gm.gamemode == GameMode.Gamemode.pause || gm.gamemode == GameMode.Gamemode.start)
		{
			catchnumber = num;
			//画面タッチしてあればブロック生成
			if (gameObject.GetComponent<stagedata>().num[num] > 0 && iscarrying == false)
			{
				// Only one block can be carried at a time, and a type whose count is 0 cannot be
				// spawned.
				iscarrying = true;
				//クリックした位置を代入
				clickPosition = Input.mousePosition;
				//Z軸の距離は表示したい位置までの距離を代入
				clickPosition.z = 10;
				//指定したい位置を画面位置からオブジェクトの座標位置に変換して代入。
				//カメラ移動中かそうでないかで位置を代入
				if (Player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.game)
				{
					MainCamera = GameObject.FindWithTag("MainCamera");
				}
				else if (Player.GetComponent<GameMode>().gamemode != GameMode.Gamemode.game)
				{
					MainCamera = GameObject.Find("MoveCamera");
				}
				//カメラがアラウンドカメラなら
				if (AroundCamera.GetComponent<Camera>().depth == 0)
				{
					// An around camera at depth 0 overrides the choice above, so the touch point
					// is mapped through that camera instead.
					MainCamera = AroundCamera;
				}
				// With z 10 the screen point becomes a world point 10 units in front of the chosen
				// camera.
				CarryBlock = (GameObject)Instantiate(Block0[num], MainCamera.GetComponent<Camera>().ScreenToWorldPoint(clickPosition), Block0[num].transform.rotation);
				//ブロック生成
				CarryBlock.transform.parent = gameObject.transform.parent;
				//親を揃える　ブロック操作のため
				CarryBlock.GetComponent<CarryBlock>().blocknumber = num;
				// For example, with num[2] = 3, spawning type 2 leaves 2, and a later DeleteBlock
				// adds it back.
				gameObject.GetComponent<stagedata>().num[num]--;

			}
		}
	}
	//すいほしていおに入ったらtrue
	public void PointEnter()
	{
		indeletezone = true;
	}
	//すいほしていおを出たらfalse
	public void PointExit()
	{
		indeletezone = false;
	}

	//すいほしていおのブロック削除
	public void DeleteBlock()
	{
		Destroy(CarryBlock);
		// The stock raised here is the type from the last CreateBlock call, and stagedata caps it
		// at its starting value.
		gameObject.GetComponent<stagedata>().num[catchnumber]++;
	}
}

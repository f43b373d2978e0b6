/*
 * Rebuilds the stage after a short delay. StageReset plays a click, restores time scale 1 and
 * starts a countdown that FixedUpdate lowers once per physics step. When it reaches zero, ResetObj
 * asks the LoadBundle_Stage component on "BundleManager" to recreate the stage instance.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
	SEManager semanager;
	stagedata sd;
	GameObject[] Blocks;
	int countdown;
	bool count;

	//----------------------------
	//
	//初期化
	//
	//----------------------------
	void Start()
	{
		semanager = gameObject.GetComponent<SEManager>();
		sd = gameObject.GetComponent<stagedata>();
		countdown = 10;
	}

	//----------------------------
	//
	//更新
	//
	//----------------------------
	void FixedUpdate()
	{
		// countdown starts at 10, so the rebuild runs on the tenth step after StageReset. The next
		// step takes it to -1 and it stops there, so the rebuild runs only once.
		if (count && countdown >= 0)
		{
			countdown--;
		}
		if (countdown == 0)
		{
			ResetObj();
		}
	}
	//----------------------------
	//
	//ステージをリセット
	//
	//----------------------------
	public void ResetObj()
	{
		GameObject gameobj = GameObject.Find("BundleManager");
		gameobj.GetComponent<LoadBundle_Stage>().DeleteAndCreateInstance();
	}
	//----------------------------
	//
	//指定したステージをリセット
	//
	//----------------------------
	public void StageReset(string stagenumber)
	{
		semanager.ClickSE();
		Time.timeScale = 1.0f;
		count = true;
	}
	//----------------------------
	//
	//ブロックをリセット
	//
	//----------------------------
	void ResetBlock()
	{
		Blocks = GameObject.FindGameObjectsWithTag("Block");
		for (int i = 0; i < Blocks.Length; i++)
		{
			sd.num[0]++;
			Destroy(Blocks[i]);
		}
	}
}

using UnityEngine;

public class GameMode : MonoBehaviour
{
	//初期化
	public Gamemode gamemode;
	//----------------------------
	//
	//ゲームモードの列挙型
	//
	//----------------------------
	public enum Gamemode
	{
		start,		//スタート
		game,		//プレイ
		goal,		//ゴール
		death,		//死んだ
		pause,		//ポーズ
		auto,		//自動
		title		//タイトル
	} ;
	// Use this for initialization
	void Start()
	{
		// Scenes set to auto or title keep that mode; any other starting value becomes start.
		if (gamemode != Gamemode.auto && gamemode != Gamemode.title)
		{
			gamemode = Gamemode.start;
		}
	}

	//------------------------
	//
	//ゲームスタート
	//
	//------------------------
	public void StartGame()
	{
		// Puts time back to normal speed whatever timeScale was before play begins.
		Time.timeScale = 1;
		gamemode = Gamemode.game;
	}
}

/*
 * Opens the in-game menu while the mode is start, game or pause, switching the mode to pause
 * unless it is start, and plays a click sound. It needs GameMode and SEManager on the same object
 * and a scene object named "MoveCamera".
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	SEManager semanager;
	GameObject player;
	public GameObject MenuUI;
	GameObject MoveCamera;

	// Use this for initialization
	void Start()
	{
		MoveCamera = GameObject.Find("MoveCamera");
		semanager = gameObject.GetComponent<SEManager>();
	}

	//----------------------------
	//
	//メニューアクティブ
	//
	//----------------------------
	public void MenuUIActive()
	{
		if (gameObject.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start || gameObject.GetComponent<GameMode>().gamemode == GameMode.Gamemode.game || gameObject.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause)
		{
			if (gameObject.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause)
			{
				// Opening the menu again while already paused also sets MoveCamera's depth to -3.
				MoveCamera.GetComponent<Camera>().depth = -3;
			}
			if (gameObject.GetComponent<GameMode>().gamemode != GameMode.Gamemode.start)
			{
				gameObject.GetComponent<GameMode>().gamemode = GameMode.Gamemode.pause;
			}
			semanager.ClickSE();
			MenuUI.SetActive(true);
		}
	}
}

/*
 * Turns a tap on a button into the start of the around-camera zoom. EnterStart records the world
 * point under the finger. ExitStart starts MoveAroundCamera's zoom only if the finger lifts within
 * 0.5 world units of that point while the mode is start. ActiveMenu reopens the menu during pause
 * and resets the around camera through the DeleteObj in its parents.
 */
using UnityEngine;

public class AroundEnd : MonoBehaviour
{
	GameObject player;
	GameObject AroundCamera;
	public GameObject MenuUI;
	MoveAroundCamera mac;
	bool enter;
	Vector2 pos;
	//=============================
	//
	//初期化
	//
	//=============================
	void Start()
	{
		AroundCamera = GameObject.Find("AroundCamera");
		mac = AroundCamera.GetComponent<MoveAroundCamera>();
		player = GameObject.FindWithTag("Player");
	}

	//=============================
	//
	//更新
	//
	//=============================
	void Update()
	{
	}

	//=================================
	//
	//ボタンの上に指が乗った時
	//
	//=================================
	public void EnterStart()
	{
		enter = true;
		pos = AroundCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
	}

	//==================================
	//
	//ボタンの上から指が外れた時
	//
	//==================================
	public void ExitStart()
	{
		// A drag of 0.5 units or more, such as a swipe of the around camera, is not taken as a
		// tap.
		if (Vector2.Distance(pos, AroundCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition)) < 0.5 && enter && player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start)
		{
			Time.timeScale = 1.0f;
			mac.AroundCameraZoom();

		}
		// Clearing enter means a release without a fresh EnterStart cannot trigger the zoom.
		enter = false;
	}
	//==================================
	//
	//ポーズってた時
	//
	//==================================
	public void ActiveMenu()
	{
		if (player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause)
		{
			MenuUI.SetActive(true);
			gameObject.GetComponentInParent<DeleteObj>().Activefalse();
		}
	}
}

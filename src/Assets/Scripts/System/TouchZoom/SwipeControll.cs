/*
 * Drags the camera it sits on with the mouse or first touch while the mode is pause or start.
 * Every frame it clamps the camera so its view stays inside the area the around camera showed when
 * Resolution_CameraFix first reported is_called. Dragging is skipped while a block is carried, and
 * on the around camera while its glide runs in start mode. Posisionfix sets the edge_* flags for
 * the sides it clamped, and PinchControll calls it after each zoom step.
 */
using UnityEngine;

public class SwipeControll : MonoBehaviour
{
	private Vector2 centerpos;			//ズームモード始まる直前のcenterpos
	private Vector2 pretouchpos;
	private Vector2 currentpos;
	float maxwidth;
	float maxheight;
	GameObject player;
	GameObject AroundCamera;
	public bool edge_up;
	public bool edge_down;
	public bool edge_left;
	public bool edge_right;
	bool is_called;		//centerposを一度だけ初期化する
	//タッチ情報をひとつにまとめました。これで管理しましょう。
	Touch touch;

	// Use this for initialization
	void Start()
	{
		player = GameObject.FindWithTag("Player");
		AroundCamera = GameObject.Find("AroundCamera");
	}
	//=========================================
	//
	//更新
	//
	//=========================================
	void Update()
	{
		if (AroundCamera.GetComponent<Resolution_CameraFix>().is_called && is_called == false)
		{
			float orthosize = AroundCamera.GetComponent<Camera>().orthographicSize;
			centerpos = AroundCamera.gameObject.transform.position;
			// View width in world units is screen width times size over half the screen height,
			// with the halving done in integer division. For example, 1920x1080 at size 5 gives
			// 1920*5/540 ≈ 17.8 wide and 10 high.
			maxwidth = (Screen.width * orthosize / (Screen.height / 2));
			maxheight = (Screen.height * orthosize / (Screen.height / 2));
			is_called = true;
		}

		//touch判定は一回にしました
		if (Input.GetMouseButtonDown(0))
		{
			//0でtouch情報を初期化しました
			touch = Input.touchCount > 0 ? Input.GetTouch(0) : new Touch { position = Input.mousePosition };
			// Points are converted through Camera.main, not through this camera.
			pretouchpos = Camera.main.ScreenToWorldPoint(touch.position);
			currentpos = pretouchpos;
		}

		if (Input.GetMouseButton(0))
		{
			if (player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause || player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start)
			{
				bool is_move = false;
				//カメラがアラウンドカメラだったら
				if (gameObject.name == "AroundCamera")
				{
					if (player.GetComponent<GameMode>().gamemode != GameMode.Gamemode.start || gameObject.GetComponent<MoveAroundCamera>().moveflag == false)
					{
						is_move = true;
					}
				}
				else
				{
					is_move = true;
				}
				if (player.GetComponent<TapJudge>().iscarrying == false && is_move == true)
				{
					currentpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					Swipe(currentpos, pretouchpos);
					// Keeping the last point makes each frame move only by that frame's drag.
					pretouchpos = currentpos;
				}
			}
		}
		// Clamping runs every frame, drag or not, so changes from zooming are corrected too.
		Posisionfix();
		//カメラの位置を修正
	}
	//================================
	//
	//カメラ移動
	//
	//================================
	void Swipe(Vector2 curpos, Vector2 prepos)
	{
		Vector3 pos = gameObject.transform.position;
		if (Vector2.Distance(curpos, prepos) != 0)
		{
			// The camera moves opposite to the finger. For example, a drag from x 2 to x 3 moves
			// the camera 1 unit left.
			pos.x += prepos.x - curpos.x;
			pos.y += prepos.y - curpos.y;
			gameObject.transform.position = pos;
		}
	}
	//=====================================================
	//
	//カメラがはみ出ないように位置修正。はみ出たらくっつく
	//
	//=====================================================
	public void Posisionfix()
	{
		float ortho = gameObject.GetComponent<Camera>().orthographicSize;
		Vector3 pos = gameObject.transform.position;
		edge_left = false;
		edge_right = false;
		edge_down = false;
		edge_up = false;
		//カメラから見た画面左端の位置がズームモード始まる直前の画面左端より右の位置にいたらズームモード始まるときの一個左に位置補正
		if (widthedge(Screen.width * ortho / (Screen.height / 2), pos.x, true) <= widthedge(maxwidth, centerpos.x, true))
		{
			edge_left = true;
			// This puts the left edge exactly on the boundary. For example, centerpos.x 0,
			// maxwidth 17.8 and a view 8.9 wide give -8.9 + 4.45 = -4.45.
			pos.x = widthedge(maxwidth, centerpos.x, true) + (Screen.width * ortho / (Screen.height / 2) / 2);
		}
		//カメラから見た画面右端の位置がズームモード始まる直前の画面右端より左の位置にいたらズームモード始まるときの一個右に位置補正
		if (widthedge(Screen.width * ortho / (Screen.height / 2), pos.x, false) >= widthedge(maxwidth, centerpos.x, false))
		{
			edge_right = true;
			// This check comes after the left one, so a view wider than the bounds ends up aligned
			// on the right.
			pos.x = widthedge(maxwidth, centerpos.x, false) - (Screen.width * ortho / (Screen.height / 2) / 2);
		}
		//カメラから見た画面下の位置がズームモード始まる直前の画面下より上の位置にいたらズームモード始まるときの一個上に位置補正
		if (heightedge(Screen.height * ortho / (Screen.height / 2), pos.y, true) <= heightedge(maxheight, centerpos.y, true))
		{
			edge_down = true;
			pos.y = heightedge(maxheight, centerpos.y, true) + (Screen.height * ortho / (Screen.height / 2) / 2);
		}
		//カメラから見た画面上の位置がズームモード始まる直前の画面上より下の位置にいたらズームモード始まるときの一個下に位置補正
		if (heightedge(Screen.height * ortho / (Screen.height / 2), pos.y, false) >= heightedge(maxheight, centerpos.y, false))
		{
			edge_up = true;
			// This check comes after the bottom one, so a view taller than the bounds ends up
			// aligned at the top.
			pos.y = heightedge(maxheight, centerpos.y, false) - (Screen.height * ortho / (Screen.height / 2) / 2);
		}
		gameObject.transform.position = pos;
	}

	//=====================================================
	//
	//幅の修正
	//
	//=====================================================
	float widthedge(float width, float camposx, bool left)
	{
		if (left == true)
		{
			// Returns the left edge of a span of the given width centred at camposx, or else its
			// right edge.
			return camposx - (width / 2);
		}
		return camposx + (width / 2);
	}

	//=====================================================
	//
	//高さの修正
	//
	//=====================================================
	float heightedge(float height, float camposy, bool down)
	{
		if (down == true)
		{
			// Returns the lower edge of a span of the given height centred at camposy, or else its
			// upper edge.
			return camposy - (height / 2);
		}
		return camposy + (height / 2);
	}

}

/*
 * Pinch-zooms the camera it sits on while the mode is pause or start. A two-finger touch records
 * the finger distance and their midpoint in world space. Each later frame scales the orthographic
 * size by the change in distance, clamped between the main camera's size and the around camera's
 * size, both captured once Resolution_CameraFix reports is_called. The camera also shifts toward
 * or away from the pinch midpoint in proportion to the zoom, and SwipeControll.Posisionfix then
 * keeps it inside its bounds.
 */
using UnityEngine;

public class PinchControll : MonoBehaviour
{
	//ピンチの状態
	enum PINCH_STATUS
	{
		/// <summary>
		/// NONE only marks "no pending change" in pinchStatusNext; pinchStatus itself starts at UP,
		/// because UP has the value 0.
		/// </summary>
		NONE = -1,
		UP,
		PINCH
	}

	PINCH_STATUS pinchStatus;
	PINCH_STATUS pinchStatusNext = PINCH_STATUS.NONE;

	float pinchLength;
	Vector2 center;

	Camera cam;
	SwipeControll swipectrl;
	GameObject player;
	GameObject Maincamera;
	GameObject AroundCamera;
	//カメラの初期サイズ
	float maxsize;
	float minsize;
	bool is_called;
	//============================
	//
	//初期化関数
	//
	//============================
	void Start()
	{
		AroundCamera = GameObject.Find("AroundCamera");
		player = GameObject.FindWithTag("Player");
		Maincamera = GameObject.FindWithTag("MainCamera");
		swipectrl = AroundCamera.GetComponent<SwipeControll>();
		cam = gameObject.GetComponent<Camera>();
	}

	//引数で与えられた座標をワールド座標に変換して返す関数
	Vector2 convertCenter(Vector2 po)
	{
		Vector3 p = cam.ScreenToWorldPoint(new Vector3(po.x, po.y, 0));
		return new Vector2(p.x, p.y);
	}

	//オーバーライドしてね
	void Update()
	{
		if (AroundCamera.GetComponent<Camera>().orthographicSize > 0.5f)
		{
			if (AroundCamera.GetComponent<Resolution_CameraFix>().is_called && is_called == false)
			{
				maxsize = AroundCamera.GetComponent<Camera>().orthographicSize;
				minsize = Maincamera.GetComponent<Camera>().orthographicSize;
				is_called = true;
			}
			if (is_called && player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause || player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start)
			{
				//最低限サイズが超えないよう修正
				SizeFix();
				switch (pinchStatus)
				{
					case PINCH_STATUS.UP:
						if (Input.touchCount > 1)
						{
							Touch t0 = Input.GetTouch(0);
							Touch t1 = Input.GetTouch(1);
							//初期状態のピンチの長さを保存しておく
							pinchLength = Vector2.Distance(t0.position, t1.position);
							//平均値を取り中心座標もセットしておく
							center = (t0.position + t1.position) * 0.5f;
							// center is stored in world coordinates (converted at z 0) and later
							// compared with the camera's local position.
							center = convertCenter(center);
							print(t0.position + ", " + t1.position + ", " + center);
							pinchStatusNext = PINCH_STATUS.PINCH;
						}
						break;
					case PINCH_STATUS.PINCH:
						if (Input.touchCount < 2)
						{
							pinchStatusNext = PINCH_STATUS.UP;
						}
						break;
				}
				// The pending state is applied at most once per frame, and then cleared back to
				// NONE.
				while (pinchStatusNext != PINCH_STATUS.NONE)
				{
					pinchStatus = pinchStatusNext;
					pinchStatusNext = PINCH_STATUS.NONE;
				}
				switch (pinchStatus)
				{
					case PINCH_STATUS.PINCH:
						Touch t0 = Input.GetTouch(0);
						Touch t1 = Input.GetTouch(1);

						//ピンチの長さを求める
						float pichWidth = Vector2.Distance(t0.position, t1.position);
						// This is the ratio of the new finger distance to the previous one. For
						// example, fingers moving from 100 to 200 pixels apart give 2, which
						// halves the size from 6 to 3 before clamping.
						float dis = pichWidth / pinchLength;//倍率

						float zoomsize = cam.orthographicSize;
						zoomsize /= dis;
						//カメラの大きさがでかすぎるor小さすぎるを防ぐ
						if (zoomsize < minsize)
						{
							zoomsize = minsize;
						}
						if (zoomsize > maxsize)
						{
							zoomsize = maxsize;
						}
						cam.orthographicSize = zoomsize;
						// Storing the new distance makes each frame zoom by its own change, not by
						// the change since the pinch began.
						pinchLength = pichWidth;

						//中心ベクトルを求める
						Vector2 camlocalpos = new Vector2(cam.transform.localPosition.x, cam.transform.localPosition.y);

						//中心位置からスクリーン中心への差分：これが移動量になる
						Vector2 gap = center - camlocalpos;

						//等倍率分×（１ー倍率）が補正倍率
						dis = 1.0f - dis;
						// A ratio of 2 gives a factor of -1, so the camera moves the full gap
						// toward the midpoint. A ratio of 0.5 gives 0.5, so it moves half the gap
						// away.
						gap *= dis;
						cam.transform.localPosition -= new Vector3(gap.x, gap.y, 0);
						swipectrl.Posisionfix();
						break;
				}
			}
		}
	}

	//最低限サイズが超えないよう修正
	void SizeFix()
	{
		// Runs every frame before pinch handling, so a size set elsewhere is pulled back into the
		// captured range.
		if (cam.orthographicSize > maxsize)
		{
			cam.orthographicSize = maxsize;
		}
		else if (cam.orthographicSize < minsize)
		{
			cam.orthographicSize = minsize;
		}
	}
}

/*
 * Glides the around camera from its overview framing toward the main camera's position and zoom
 * while the mode is start. The glide begins once AroundCameraZoom sets moveflag. Each physics step
 * moves position and orthographic size by a fixed share of the starting gap. When the camera is
 * close enough, or when the 31-step countdown runs out, it calls StartGame, sets depth -3 and
 * restores its first position and size. Until the glide starts, it keeps re-recording the current
 * framing as the one to restore.
 */
using UnityEngine;

public class MoveAroundCamera : MonoBehaviour
{
	Camera Aroundcamera;
	GameObject mc;
	Camera Maincamera;
	public bool moveflag;
	GameObject player;
	public float movetime;
	public Vector3 firstpos;
	public float firstsize;
	Vector2 posmovedis;			//posの距離
	float sizemovedis;			//カメラのｓｉｚｅの距離
	int bugfixcntdown;		//くっついたバグ修正
	bool is_called;
	//=======================================
	//
	//初期化
	//
	//=======================================
	void Start()
	{
		player = GameObject.FindWithTag("Player");

		moveflag = false;
		mc = GameObject.FindWithTag("MainCamera");
		Aroundcamera = gameObject.GetComponent<Camera>();
		Maincamera = mc.GetComponent<Camera>();
		Aroundcamera.backgroundColor = Color.white;
		firstpos = Aroundcamera.transform.position;
		firstsize = Aroundcamera.orthographicSize;


		firstpos.z = -10;
		posmovedis.x = (firstpos.x - Maincamera.transform.position.x) / movetime;
		posmovedis.y = (firstpos.y - Maincamera.transform.position.y) / movetime;
		//距離を絶対値に
		posmovedis.x = Abs(posmovedis.x);
		posmovedis.y = Abs(posmovedis.y);
		//時間をフレームレートに合わせる
		movetime *= 30;
		//バグ修正初期化
		bugfixcntdown = 31;
		// This uses the movetime already multiplied by 30, so it is the size change per step. For
		// example, first size 10, main size 4 and movetime 1 give 30 steps of 0.2.
		sizemovedis = (firstsize - Maincamera.orthographicSize) / movetime;
	}
	//float型の絶対値関数
	float Abs(float i)
	{
		if (i < 0)
		{
			i *= -1;
		}
		return i;
	}
	//=======================================
	//
	//更新
	//
	//=======================================
	void FixedUpdate()
	{
		//オブジェクトが複製されたらsizemovedisをundefinedにしないため
		if (gameObject.GetComponent<Resolution_CameraFix>().is_called && is_called == false)
		{
			// Recomputed once, with the sizes at that moment, after Resolution_CameraFix reports
			// is_called.
			sizemovedis = (firstsize - Maincamera.orthographicSize) / movetime;
			is_called = true;
		}


		//もう一回起動しない限りカメラを元に戻さない
		if (moveflag == false && player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start)
		{
			// Before the glide starts, the current framing, including any swipe or pinch, becomes
			// the framing restored at the end.
			firstpos = Aroundcamera.transform.position;
			firstsize = Aroundcamera.orthographicSize;
			posmovedis.x = (firstpos.x - Maincamera.transform.position.x) / movetime;
			posmovedis.y = (firstpos.y - Maincamera.transform.position.y) / movetime;
			//距離を絶対値に
			posmovedis.x = Abs(posmovedis.x);
			posmovedis.y = Abs(posmovedis.y);
		}
		//AROUNDカメラの方動かす
		if (moveflag && player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.start)
		{
			//バグ修正カウントダウン
			bugfixcntdown--;
			//AROUNDカメラの位置と大きさを入れる変数
			Vector3 pos = gameObject.transform.position;
			float size = Aroundcamera.orthographicSize;
			//位置とサイズの修正
			pos.x += Posfix(gameObject.transform.position.x, mc.transform.position.x, (firstpos.x - Maincamera.transform.position.x) / movetime);
			pos.y += Posfix(gameObject.transform.position.y, mc.transform.position.y, (firstpos.y - Maincamera.transform.position.y) / movetime);
			size += Sizefix(Aroundcamera.orthographicSize, Maincamera.orthographicSize, (firstsize - Maincamera.orthographicSize) / movetime);
			//AROUNDカメラとmaincameraが合わさったら終了。surgetのほうはバグ修正のため。
			if (Vector2.Distance(Maincamera.gameObject.transform.position, pos) <= (Mathf.Sqrt(posmovedis.x * posmovedis.x + posmovedis.y * posmovedis.y)) && (Maincamera.orthographicSize + sizemovedis) >= Aroundcamera.orthographicSize || bugfixcntdown == 0)
			{
				player.GetComponent<GameMode>().StartGame();
				bugfixcntdown--;
				Aroundcamera.depth = -3;
				// Putting back the stored framing leaves the camera ready for its next use at
				// depth -3.
				gameObject.transform.position = firstpos;
				Aroundcamera.orthographicSize = firstsize;
			}
			//AROUNDカメラの位置を入れる
			else
			{
				// z is held at -10, the same depth firstpos is given in Start.
				pos.z = -10;
				gameObject.transform.position = pos;
				Aroundcamera.orthographicSize = size;
			}
		}
	}

	//----------------------------
	//
	//歯車を押した時の処理
	//
	//----------------------------
	public void AroundCameraZoom()
	{
		moveflag = true;
	}
	//サイズの差分を返す
	float Sizefix(float around, float main, float speed)
	{
		// Returns a step of the given length toward main's size, or 0 when the sizes are equal.
		if (around > main)
		{
			return -speed;
		}
		if (around < main)
		{
			return speed;
		}
		return 0f;
	}
	//差分を返す
	float Posfix(float around, float main, float speed)
	{
		// Abs makes the step point toward main whatever the sign of speed.
		if (around > main)
		{

			return -Abs(speed);
		}
		else if (around < main)
		{
			return Abs(speed);
		}
		return 0f;
	}
}

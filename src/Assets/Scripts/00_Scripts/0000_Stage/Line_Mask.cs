/*
 * Draws a world's progress line as an Image fill, restoring the saved fill from PlayerPrefs and
 * growing it each frame toward a target taken from the saved Stage. Lines that are not middle
 * cover the stages inside one world, while middle lines join World to World+1 and grow to full
 * once the player is past that world. While a line grows it sets the MapAnimation flag on the
 * Player object, which PushStage reads to block stage buttons, and it clears the flag when done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Line_Mask : MonoBehaviour {

	public int World;//ステージ何番目なのか
	int Worldnum;//ワールド数
	int Stagenum;//ステージ数
	public int Equally;//その距離間のステージ数
	public float current_fillamount;//現在の進行度(0?1)
	float next_fillamount;//progressionのワールド,ステージ数
	public bool middle;
	public float middle_centerpoint;
	GameObject player;//マネージャーオブジェクト
	MapAnimation ma;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		ma = player.GetComponent<MapAnimation>();//マップアニメーションのスクリプトの取得
		Worldnum = PlayerPrefs.GetInt ("World"); //プレイヤーの現在ワールド数
		Stagenum = PlayerPrefs.GetInt ("Stage"); //プレイヤーの現在ステージ数
		if (!middle) {
			current_fillamount = PlayerPrefs.GetFloat ("Amount" + World);
		} else {
			current_fillamount=PlayerPrefs.GetFloat("Amount" + World + "_" + (World+1));
		}
		gameObject.GetComponent<Image> ().fillAmount = current_fillamount; //画像を初期状態にする
		// Worlds hold eight stages: with World 2, Stage 12 and Equally 8 the target is (12-8-1)/8
		// = 0.375; stages before this world give a negative value, clamped to 0.
		next_fillamount = (float)(Stagenum - (World - 1) * 8 - 1) / (float)Equally; //次に表示するプログレス
		if (next_fillamount < 0)
			next_fillamount = 0.0f;
		if (World < Worldnum && !middle)
			gameObject.GetComponent<Image> ().fillAmount = 1.0f; //全て表示しておく
	}
	
	// Update is called once per frame
	void Update () {
		if(World==Worldnum && !middle){
			if (current_fillamount < next_fillamount) { //現在ステージの時、且つ一個差し引きで足りないとき
				GrowLine();
			}else{
				ma.mapanimation=false;
			}
		}else if(World < Worldnum && middle){
			if (current_fillamount < 1) { //現在ステージの時、且つ一個差し引きで足りないとき
				GrowMiddleLine();
			}else{
				ma.mapanimation=false;
			}
		}
	}

	void GrowLine(){
		gameObject.GetComponent<Image> ().fillAmount += 0.0025f;
		current_fillamount = gameObject.GetComponent<Image> ().fillAmount;
		PlayerPrefs.SetFloat("Amount" + World, gameObject.GetComponent<Image> ().fillAmount);
		ma.mapanimation=true;
	}

	void GrowMiddleLine(){
		PlayerPrefs.SetFloat("Amount" + World + "_" + (World+1), gameObject.GetComponent<Image> ().fillAmount);
		current_fillamount = gameObject.GetComponent<Image> ().fillAmount;
		gameObject.GetComponent<Image> ().fillAmount += 0.0075f;
		ma.mapanimation=true;
	}
}

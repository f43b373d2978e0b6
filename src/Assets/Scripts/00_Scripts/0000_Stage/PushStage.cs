/*
 * Stage-button handler that, unless a map animation is running, saves the scene name and the
 * chosen stage, plays a click and fades to the Stage scene.
 */
using UnityEngine;

public class PushStage : MonoBehaviour {

	GameObject player;
	MapAnimation ma;
	SEManager semanager;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		ma = player.GetComponent<MapAnimation> (); //マップアニメーションスクリプトの取得
		semanager = gameObject.GetComponent<SEManager> ();//SEスクリプトの取得
	}

	//ボタンを押したときの反応
	public void GoStage (int stagenumber) {
		if (!ma.mapanimation) { //マップアニメーション中に押せないように
			PlayerPrefs.SetString ("Lastscene", Application.loadedLevelName);
			// Worlds hold eight stages: stage 19 gives world 18/8+1 = 3 and in-world number 19-16
			// = 3, saved as "3-3".
			int world = (stagenumber - 1) / 8 + 1; //ワールド数
			int stagenum = stagenumber - (world - 1) * 8; //ワールド内のステージ番号
			string stage = world + "-" + stagenum; //ステージのString表現
			PlayerPrefs.SetString ("ChooseStageNumber", stage); //stageを選択したステージとして記録
			PlayerPrefs.SetInt ("csn", stagenumber);
			semanager.ClickSE (); //SEをならす
			FadeManager.Instance.LoadLevel("Stage",0.35f);
		}
	}
}

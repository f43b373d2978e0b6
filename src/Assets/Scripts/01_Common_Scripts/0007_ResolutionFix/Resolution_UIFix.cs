using UnityEngine;

public class Resolution_UIFix : MonoBehaviour {

	Vector3 pos;
	float neutoral;//基準比率
	float ratio;

	// Use this for initialization
	void Start () {
		pos = gameObject.GetComponent<UnityEngine.UI.Image> ().rectTransform.localPosition;//UIの位置

		//デフォルト解像度に調整
		neutoral = 0.5633803f;//基準解像度での比率を計算
		ratio = (float)Screen.height / (float)Screen.width; //端末の比率を計算
		// Only y takes the aspect factor, spreading UI vertically on taller screens; x is kept.
		pos.y *= ratio / neutoral;//画像のy座標を計算
		
		gameObject.GetComponent<UnityEngine.UI.Image> ().rectTransform.localPosition = pos;//UI位置の指定

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

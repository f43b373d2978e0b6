using UnityEngine;

public class Resolution_CameraFix : MonoBehaviour {
	//基準解像度 W360*H640

	float neutoral;//基準比率
	float ratio;
	float size;
	public bool is_called;

	// Use this for initialization
	void Start () {
		size=gameObject.GetComponent<Camera>().orthographicSize;

		//デフォルト解像度に調整
		neutoral = 0.5633803f;//基準解像度での比率を計算
		ratio = (float)Screen.height / (float)Screen.width; //端末の比率を計算
		// Scales by aspect: a screen whose height/width equals neutoral keeps the size; taller
		// screens enlarge it in proportion.
		size *= ratio / neutoral;//カメラのサイズを計算

		// Keeps one decimal place: 5.37 becomes 5.4.
		size = Mathf.Round (size * 10.0f) / 10.0f;//小数第二位以下を四捨五入
		gameObject.GetComponent<Camera> ().orthographicSize = size;//カメラの大きさの指定
		// Resolution_TutorialCameraFix waits for this before resizing.
		is_called = true;
	}
}

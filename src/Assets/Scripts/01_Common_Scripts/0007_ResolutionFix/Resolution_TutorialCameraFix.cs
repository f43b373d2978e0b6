/*
 * After the AroundCamera's Resolution_CameraFix has run, rescales this camera's viewport one time.
 * It first scales by mainsize over the main orthographic size about the screen centre, then scales
 * width and x by the screen's height-to-width ratio over the reference ratio.
 */
using UnityEngine;

public class Resolution_TutorialCameraFix : MonoBehaviour {
	//基準解像度 W360*H640

	float neutoral;//基準比率
	float ratio;
	Rect rect;
	bool is_called;
	GameObject maincam;
	public float mainsize;

	void Start () {
		maincam = GameObject.Find ("AroundCamera");
		
	}

	// Update is called once per frame
	void Update () {
		if(!is_called && maincam.GetComponent<Resolution_CameraFix>().is_called){//フラグが立っているとき
			float size = maincam.GetComponent<Camera> ().orthographicSize;//現在カメラのサイズ 読み取り用
			rect=gameObject.GetComponent<Camera> ().rect;//チュートリアルカメラのviewport
			rect.height = rect.height * (mainsize/size);rect.width = rect.width * (mainsize/size);//viewpointのリサイズ
			// Subtracting 0.5 before scaling keeps the viewport centred; for example, x 0.2 with
			// factor 0.5 becomes -0.3*0.5+0.5 = 0.35.
			rect.x = (rect.x - 0.5f) * (mainsize/size) + 0.5f;rect.y = (rect.y - 0.5f) * (mainsize/size) + 0.5f;//原点をviewpointの中心にして調整
			
			//デフォルト解像度に調整
			neutoral = 0.5633803f;//基準解像度での比率を計算
			ratio = (float)Screen.height / (float)Screen.width; //端末の比率を計算
			rect.width*=ratio/neutoral;//viewpointのリサイズ
			rect.x=(rect.x-0.5f)*ratio/neutoral+0.5f;
			
			gameObject.GetComponent<Camera> ().rect = rect;//viewpointの設定
			is_called = true;
		}
	}
}

/*
 * Button handler that opens a fixed store listing through Application.OpenURL.
 */
using UnityEngine;

public class Open_ReviewPage : MonoBehaviour {
	//レビューページ開くメソッド
	public void openreview(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
	}
}

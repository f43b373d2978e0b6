/*
 * Button handler that plays the click sound, hides Popup_Back and destroys its own popup object.
 */
using UnityEngine;

public class Destroypopup : MonoBehaviour {
	GameObject manager;

	//ボタン対応用の自身の削除メソッド
	public void Destroypopupobj(){
		manager = GameObject.FindWithTag ("Player");
		manager.GetComponent<SEManager> ().ClickSE ();
		GameObject.Find ("Popup_Back").SetActive (false);
		Destroy (gameObject);
	}
}

/*
 * Waits five frames after start, then spawns the "popup_message" prefab under GameUI at its local
 * origin with unit scale.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour {
	int countdown;

	// Use this for initialization
	void Start () {
		countdown = 5;
	}
	
	// Update is called once per frame
	void Update () {
		if (countdown > 0) {
			--countdown;
		} else if (countdown == 0) {
			GameObject g = (GameObject)Resources.Load("popup_message");
			g = (GameObject)Instantiate(g, g.transform.position, Quaternion.identity); //オブジェクトをプレハブから生成
			g.transform.parent = GameObject.Find ("GameUI").transform;
			g.transform.localPosition = Vector3.zero;
			g.transform.localScale = new Vector3 (1, 1, 1);
			// Stepping to -1 makes both branches fail, so the popup is created only once.
			countdown--;
		} 
	}
}

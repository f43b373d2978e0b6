/*
 * Each time an object tagged "Charactor" enters the trigger, the scene object named
 * "TutorialShutter" is destroyed. A fresh copy of the TutorialShutter prefab is then spawned at
 * the prefab's own position and rotation.
 */
using UnityEngine;

public class TutorialShutterCreate : MonoBehaviour
{
	public GameObject TutorialShutter;
	//================================
	//
	//初期化処理
	//
	//================================
	void Start()
	{

	}

	//================================
	//
	//当たり判定（トリガーエンター）
	//
	//================================
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.tag == "Charactor")
		{
			Destroy(GameObject.Find("TutorialShutter"));
			GameObject obj = (GameObject)Instantiate(TutorialShutter, TutorialShutter.transform.position, TutorialShutter.transform.rotation);
			// Renaming the clone drops Unity's "(Clone)" suffix, so the next trigger finds it by
			// name.
			obj.name = "TutorialShutter";
		}
	}
}

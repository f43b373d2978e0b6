/*
 * Goes back to the "Map" scene through FadeManager with a 0.35 fade, after a click sound and
 * restoring normal time scale.
 */
using UnityEngine;

public class ScenetoMap : MonoBehaviour
{
	SEManager semanager;
	// Use this for initialization
	void Start()
	{
		semanager = gameObject.GetComponent<SEManager>();
	}
	//-------------------------
	//
	//マップへ戻る
	//
	//-------------------------
	public void GotoMap()
	{
		semanager.ClickSE();
		Time.timeScale = 1.0f;
		FadeManager.Instance.LoadLevel("Map", 0.35f);
	}
}

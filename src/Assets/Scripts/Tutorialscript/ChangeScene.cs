/*
 * Saves the current scene as Back_StorySelect when heading to StorySelect, else as Lastscene, for
 * Scenetoback to return to; then clicks and fades over 0.15 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
	SEManager semanager;
	// Use this for initialization
	void Start ()
	{
		semanager = this.gameObject.GetComponent<SEManager> ();
	}
	
	public void Changescene (string scene)
	{
		if (scene == "StorySelect") {
			PlayerPrefs.SetString ("Back_StorySelect", Application.loadedLevelName);
		} else {
			PlayerPrefs.SetString ("Lastscene", Application.loadedLevelName);
		}
		semanager.ClickSE ();
		FadeManager.Instance.LoadLevel (scene, 0.15f);
	}
}

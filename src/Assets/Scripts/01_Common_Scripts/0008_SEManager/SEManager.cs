/*
 * Plays one-shot sound effects on this object's AudioSource and skips them while FadeManager
 * reports SceneChange; Start must run before either method is called.
 */
using UnityEngine;

public class SEManager : MonoBehaviour {

	GameObject FadeManager;
	FadeManager fm;
	AudioSource sourse;
	public AudioClip clickse;

	// Use this for initialization
	void Start () {
		FadeManager = GameObject.Find ("FadeManager");
		fm = FadeManager.GetComponent<FadeManager> ();
		sourse = gameObject.GetComponent<AudioSource>();
	}

	public void SEShot(AudioClip ac){
		if (!fm.SceneChange) {
			sourse.PlayOneShot (ac);
		}
	}

	public void ClickSE(){
		if (!fm.SceneChange) {
			sourse.PlayOneShot (clickse);
		}
	}

}

/*
 * Springaction launches the character last recorded by the child SpringJudge straight up at 10
 * units per second. It also plays the jump sound, sets the character's "jump" animator flag and
 * clears the spring's own "shrink" flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpringAction : MonoBehaviour{
	GameObject mainchara;
	GameObject chara;
	SEManager semanage;
	AudioClip Jumpse;
	void Start(){
		Jumpse = (AudioClip)Resources.Load ("jump05");
		mainchara = GameObject.Find ("Charactor");
		semanage = mainchara.gameObject.GetComponent<SEManager> ();
	}
	void FixedUpdate(){
		// chara is refreshed every physics step from SpringJudge, so Springaction always acts on
		// the latest lander; it stays null until something has landed.
		chara = this.gameObject.GetComponentInChildren<SpringJudge> ().chara;
	}
	void Springaction(){
		semanage.SEShot(Jumpse);
		chara.gameObject.GetComponent<Rigidbody2D> ().velocity=new Vector2(0,10);
		chara.GetComponent<Animator>().SetBool("jump",true);
		GetComponent<Animator>().SetBool("shrink",false);
	}
}

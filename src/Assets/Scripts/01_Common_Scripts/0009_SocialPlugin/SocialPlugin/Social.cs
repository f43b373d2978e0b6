/*
 * Shares the game to Twitter, Facebook and LINE through SocialConector. On start it copies
 * share_texture.png from streaming assets into persistent data and builds the message, which names
 * the chosen stage outside the Map and Title scenes. Outside those scenes each share hides this
 * Canvas, takes a screenshot for Twitter and Facebook, waits, posts, then re-enables the Canvas
 * and deactivates the object. In Map and Title it posts at once, attaching the copied image for
 * Twitter and Facebook.
 */
using UnityEngine;
using System.Collections;

public class Social : MonoBehaviour {
	
	string message;
	string url;
	
	// Use this for initialization
	void Start () {
		// WWW reads the file because streaming assets may not be plain files on every platform,
		// Android for example.
		StartCoroutine("LoadPng");
		
		if (Application.loadedLevelName != "Map" && Application.loadedLevelName != "Title") {
			message = "現在ステージ" + PlayerPrefs.GetString ("ChooseStageNumber") + "をプレイ中！\nブロックを使ったアクションパズルゲーム【くろまるのぼうけん】\n#くろまる http://share.example/game";
		} else {
			message = "ほのぼの！でも結構むずかしい！\nブロックを使ったアクションパズルゲーム【くろまるのぼうけん】\n#くろまる http://share.example/game";
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//アプリシェア：引数③URL側に表示されているFavarateのURLと表示
	public void twitter(){
		StartCoroutine (Waittwitter ());
	}

	public void facebook(){
		StartCoroutine (Waitfacebook ());
	}
	
	//アプリシェア：引数③URL側に表示されているFavarateのURLと表示
	public void line(){
		StartCoroutine(Waitline());
	}
	
	//LINEを起動 (引数でメッセージを渡す)
	public void SendLineMessage()
	{
		//メッセージをURLエンコード
		Application.OpenURL( "http://line.naver.jp/R/msg/text/?"  +  WWW.EscapeURL( message, System.Text.Encoding.UTF8));
	}
	
	IEnumerator LoadPng()
	{
		const string FILENAME = "/share_texture.png";
		string path = Application.streamingAssetsPath + FILENAME;
		var www = new WWW(path);
		yield return www;
		
		System.IO.File.WriteAllBytes(Application.persistentDataPath + FILENAME, www.bytes);
	}
	
	// Twitter投稿 Coroutine
	private IEnumerator Waittwitter()
	{
		if (Application.loadedLevelName != "Map" && Application.loadedLevelName != "Title") {
		// Hiding the Canvas first keeps the share UI out of the screenshot.
		gameObject.GetComponent<Canvas> ().enabled = false;
		const string FILENAME = "image.png";
		//Application.persistentDataPath + "/" + FILENAME -> \data\data\com.Company.AndroidSocialTest01\files\image.png
		Application.CaptureScreenshot (FILENAME);
		
		// CaptureScreenshot writes at the end of the frame, so the wait gives the file time to
		// exist before posting.
		yield return new WaitForSeconds( 0.25f );
		SocialConector.PostMessage (SocialConector.ServiceType.Twitter, message, string.Empty, Application.persistentDataPath + "/" + FILENAME);
		gameObject.GetComponent<Canvas> ().enabled = true;
		// Turns this share object off after posting; it must be activated again before another
		// in-stage share.
		gameObject.SetActive (false);
		} else {
			SocialConector.PostMessage (SocialConector.ServiceType.Twitter, message, string.Empty, Application.persistentDataPath + "/share_texture.png");
		}
	}
	
	// Facebook Coroutine
	private IEnumerator Waitfacebook()
	{
		if (Application.loadedLevelName != "Map" && Application.loadedLevelName != "Title") {
		gameObject.GetComponent<Canvas> ().enabled = false;
		const string FILENAME =  "image.png";
		Application.CaptureScreenshot (FILENAME);
		
		yield return new WaitForSeconds( 0.25f );
		SocialConector.PostMessage (SocialConector.ServiceType.Facebook, message, string.Empty, Application.persistentDataPath + "/" + FILENAME);
		gameObject.GetComponent<Canvas> ().enabled = true;
		gameObject.SetActive (false);
		} else {
			SocialConector.PostMessage (SocialConector.ServiceType.Facebook, message, string.Empty, Application.persistentDataPath + "/share_texture.png");
		}
	}
	
	// Line Coroutine
	private IEnumerator Waitline()
	{
		if (Application.loadedLevelName != "Map" && Application.loadedLevelName != "Title") {
		gameObject.GetComponent<Canvas> ().enabled = false;
		
		yield return new WaitForSeconds( 0.1f );
		// LINE gets text only here, and no screenshot is taken.
		SocialConector.PostMessage (SocialConector.ServiceType.Line, message); 
		gameObject.GetComponent<Canvas> ().enabled = true;
		gameObject.SetActive (false);
		}else{
			SocialConector.PostMessage (SocialConector.ServiceType.Line, message, string.Empty, string.Empty);
		}
	}
}

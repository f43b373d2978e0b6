/*
 * Picks and positions the background sprites for a stage. Several components work out a world
 * index from GoalJudge.stagenumber on the "ObjectJudge" object and load the matching resource
 * sprite. BackGroundMove scrolls one layer against the camera's velocity at a fixed height.
 * BackOfBackMove drifts another layer diagonally and wraps it back to zero, and BackOfBackSize
 * scales that layer with the orthographic size of "AroundCamera".
 */
using System;
using UnityEngine;

public class BGOverSelect:MonoBehaviour{
	Sprite bg_over;
	GameObject objjudge;
	void Start(){
		objjudge = GameObject.Find ("ObjectJudge");
		// Integer division puts stages into groups of eight. For example, stage 9 gives (9-1)/8+1
		// = 2, so the sprite loaded is "bg_over_2".
		bg_over = Resources.Load<Sprite> ("bg_over_"+((objjudge.GetComponent<GoalJudge> ().stagenumber-1)/8+1));
		this.gameObject.GetComponent<SpriteRenderer> ().sprite = bg_over;
	}
}

public class BackGroundMove : MonoBehaviour{
	GameObject MainCamera;
	Vector3 position;
	Vector3 offset;
	float starty;
	GameObject player;
	void Start(){
		starty = this.gameObject.transform.position.y;
		player = GameObject.FindWithTag ("Player");
		position = this.gameObject.transform.position;
		MainCamera = GameObject.FindWithTag ("MainCamera");
	}
	void FixedUpdate(){
		if (player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.death && player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.pause) {
			// The offset builds up each physics step at one fifth of the camera velocity, in the
			// opposite direction, so the layer lags behind the camera. While the game is in death
			// or pause the offset is frozen.
			offset += -(0.2f) * MainCamera.GetComponent<StoryCameraPos> ().velocity;
			position = MainCamera.transform.position + offset;
			// Only horizontal motion follows the camera, because the height stays locked to the
			// starting y.
			position.y = starty;
			position.z = 0;
			this.gameObject.transform.position = position;
		}
	}
}

public class BackGroundSelect : MonoBehaviour{
	public Sprite background;
	private SpriteRenderer spriterenderer;
	public bool title;
	public bool story;
	int rnd;
	GameObject objjudge;

	void Start () {
		
		if(title==true){
			if (PlayerPrefs.GetInt ("World") > 0) {
				// The integer Random.Range excludes its upper bound, so the +1 makes the saved
				// "World" value itself reachable. For example, World 3 yields 1, 2 or 3.
				rnd = UnityEngine.Random.Range (1, PlayerPrefs.GetInt ("World") + 1);
			} else {
				rnd = 1;
			}
			background = Resources.Load<Sprite> ("bg_"+rnd);
			
		}else if(story==false){
			objjudge = GameObject.Find("ObjectJudge");
			int world = 1+(objjudge.GetComponent<GoalJudge>().stagenumber-1)/8;
			background = Resources.Load<Sprite>("bg_"+world);
		}

		// Only direct children receive the sprite; this object's own renderer is not changed.
		foreach (Transform child in transform){
			spriterenderer = child.GetComponent<SpriteRenderer>();
			spriterenderer.sprite = background;
		}
	}
}
public class BackOfBackMove : MonoBehaviour{
	Vector3 pos;
	void Start(){
		pos = this.gameObject.transform.position;
	}
	void Update(){
		// The "Message" scene drifts at one fifth of the speed used in every other scene.
		if (Application.loadedLevelName == "Message") {
			pos.x -= 0.001f;
			pos.y += 0.001f;
		} else {
			pos.x -= 0.005f;
			pos.y += 0.005f;
		}
		pos.x = PosFix (pos.x);
		pos.y = PosFix (pos.y);
		this.gameObject.transform.position = pos;
	}
	/// <summary>
	/// Returns 0 once the absolute coordinate reaches 5.12 times the x scale, and otherwise returns
	/// the value unchanged. With scale 1, x = -5.12 snaps back to 0, which makes the drift loop.
	/// </summary>
	float PosFix(float i){
		float j = i;
		if (i < 0) {
			i *= -1;
		}
		if(i >= 5.12f * this.gameObject.transform.localScale.x){
			return 0;
		}

		return j;
	}
}
public class BackOfBackSelect : MonoBehaviour{
	Sprite background;
	private SpriteRenderer spriterenderer;
	GameObject objjudge;
	void Start () {
		objjudge = GameObject.Find ("ObjectJudge");
		if (Application.loadedLevelName == "Message") {
			// The string and the number concatenate, so this loads "pause_back1".
			background = Resources.Load<Sprite> ("pause_back" + 1);
		} else {
			background = Resources.Load<Sprite> ("pause_back" + ((objjudge.GetComponent<GoalJudge> ().stagenumber - 1) / 8 + 1));

		}
		// Sprites are set on grandchildren only, two levels below this object.
		foreach (Transform obj in transform){
			foreach (Transform child in obj){
				spriterenderer = child.GetComponent<SpriteRenderer>();
				spriterenderer.sprite = background;
			}
		}
	}
}
public class BackOfBackSize : MonoBehaviour{
	float camsize;
	Camera a_camera;
	GameObject aroundcamera;
	float mag;
	void Start(){
		aroundcamera = GameObject.Find ("AroundCamera");
		a_camera = aroundcamera.GetComponent<Camera> ();
		camsize = a_camera.orthographicSize;
	}
	Vector3 scale;
	void Update(){
		camsize = a_camera.orthographicSize;
		// The scale is the ratio to 3.2, so a camera size of 3.2 gives scale 1 and a size of 6.4
		// gives scale 2.
		mag = camsize / 3.2f;
		scale.x = mag;
		scale.y = mag;
		this.gameObject.transform.localScale = scale;
	}

}

/*
 * Lets the player pick up, drag and drop a block by touch or mouse. A block starts out carried, as
 * a trigger tagged "CarryBlock". After release it is retagged "Block", and while ablemove is set
 * it flashes and can be grabbed again through ClickBlock. Drag snaps the block to whole world
 * units plus a half-unit offset and plays a sound when it moves. Grab state is shared through the
 * player's TapJudge (iscarrying, catchnumber, CarryBlock), and a grab needs TapJudge.iscarrying to
 * be false. During play, contact with character or enemy sensors clears ablemove, which locks the
 * block.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CarryBlock : MonoBehaviour{
	public bool iscarrying;
	public bool leftoffset;
	public bool upoffset;
	public bool rightoffset;
	public bool downoffset;
	AudioClip CarrySE;
	public int blocknumber;
	Vector3 offset;
	Vector3 setPosition;
	GameObject Player;
	TapJudge tj;
	SpriteRenderer spriterenderer;
	bool ablemove;
	float alpha;
	float alphasita;
	GameMode gm;
	GameObject MainCamera;
	GameObject AroundCamera;
	bool tagchange;
	int triggercountdown;
	bool triggertrue;

	void Start(){
		Player = GameObject.FindWithTag ("Player");
		AroundCamera = GameObject.Find ("AroundCamera");
		gm = Player.GetComponent<GameMode> ();
		tj = Player.GetComponent<TapJudge> ();
		iscarrying = true;
		this.gameObject.GetComponent<Collider2D> ().isTrigger = true;
		this.gameObject.tag = "CarryBlock";
		// Left wins over right and up wins over down. For example, leftoffset plus upoffset puts
		// the block at (-0.5, +0.5) from the snapped grid point.
		if (leftoffset) {
			offset.x -= 0.5f;
		} else if (rightoffset) {
			offset.x += 0.5f;
		}
		if (upoffset) {
			offset.y += 0.5f;
		} else if (downoffset) {
			offset.y -= 0.5f;
		}
		ablemove = false;
		spriterenderer = this.gameObject.GetComponent<SpriteRenderer> ();
		alpha = 1f;
		spriterenderer.color = new Color (1, 1, 1, alpha);
		CarrySE = (AudioClip)Resources.Load ("CarrySE");
		triggertrue = true;
		// Arms the countdown that TriggerFalseJudge uses to keep the collider a trigger for the
		// first frames.
		triggercountdown = 2;
	}

	void Update(){
		if (Input.GetMouseButton (0)) {
			if (iscarrying) {
				if (gm.gamemode == GameMode.Gamemode.game || gm.gamemode == GameMode.Gamemode.pause || gm.gamemode == GameMode.Gamemode.title) {
					Drag ();
				}
			}
			if (this.gameObject.tag == "CarryBlock") {
				// While the button is held and the block is still "CarryBlock", the countdown is
				// rearmed to 2 every frame.
				triggercountdown = 2;
			}
		} else {
			if (this.gameObject.tag == "CarryBlock") {
				tj.iscarrying = false;
				ablemove = true;
			}
			iscarrying = false;
			// The retag is delayed by one frame. The first released frame only sets tagchange, and
			// the second changes the tag to "Block". ClickBlock clears tagchange on a grab so the
			// delay starts over.
			if (tagchange) {
				this.gameObject.tag = "Block";
				tagchange = false;
			}
			tagchange = true;

		}
		if (Input.GetMouseButtonDown (0)) {
			if (gm.gamemode == GameMode.Gamemode.game || gm.gamemode == GameMode.Gamemode.pause || gm.gamemode == GameMode.Gamemode.title) {
				ClickBlock ();
			}
		}
		TriggerChange ();
		TriggerFalseJudge ();
	}
	/// <summary>
	/// The collider is a trigger while the block is movable or carried, and solid otherwise. Once
	/// triggertrue is false, the last else forces it solid even while ablemove is set, so the
	/// trigger state only lasts through the countdown frames.
	/// </summary>
	void TriggerChange(){
		if (ablemove) {
			this.gameObject.GetComponent<Collider2D> ().isTrigger = true;
			FlashBlock ();
		} else if (iscarrying) {
			this.gameObject.GetComponent<Collider2D> ().isTrigger = true;
		} else {
			this.gameObject.GetComponent<Collider2D> ().isTrigger = false;
		}
		if (triggertrue) {
			if (ablemove == false && iscarrying == false) {
				this.gameObject.GetComponent<Collider2D> ().isTrigger = false;
			}
		} else {
			this.gameObject.GetComponent<Collider2D> ().isTrigger = false;
		}


	}
	/// <summary>
	/// Trace from 2: the first frame keeps triggertrue and drops the count to 1. The second frame
	/// drops it to 0, then the second check clears triggertrue and moves the count to -1, where it
	/// stays until a press resets it.
	/// </summary>
	void TriggerFalseJudge(){
		if (triggercountdown >= 0) {
			triggertrue = true;
			triggercountdown--;
		}
		if (triggercountdown == 0) {
			triggertrue = false;
			triggercountdown--;
		}
	}
	/// <summary>
	/// Chooses the camera: the main camera in game mode and "MoveCamera" otherwise, but
	/// "AroundCamera" overrides both when its depth is 0. The block is grabbed only if the collider
	/// returned at the click point is this block itself.
	/// </summary>
	void ClickBlock(){
		if (ablemove && !tj.iscarrying) {
			if (Player.GetComponent<GameMode> ().gamemode == GameMode.Gamemode.game) {
				MainCamera = GameObject.FindWithTag ("MainCamera");
			} else if (Player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.game) {
				MainCamera = GameObject.Find ("MoveCamera");
			}
			if (AroundCamera.GetComponent<Camera> ().depth == 0) {
				MainCamera = AroundCamera;
			}
			Vector3 worldMousePosition = MainCamera.GetComponent<Camera> ().ScreenToWorldPoint (Input.mousePosition);
			Collider2D buttonObject = Physics2D.OverlapPoint (worldMousePosition);
			if (buttonObject) {
				GameObject ClickedObject = buttonObject.transform.gameObject;
				if (ClickedObject == this.gameObject) {
					tj.iscarrying = true;
					iscarrying = true;
					ablemove = false;
					spriterenderer.color = new Color (1, 1, 1, 1.0f);
					// Records this block's number and object on TapJudge so the player's scripts
					// know which block is held.
					tj.catchnumber = blocknumber;
					this.gameObject.GetComponent<Collider2D> ().isTrigger = true;
					this.gameObject.tag = "CarryBlock";
					tagchange = false;
					tj = Player.GetComponent<TapJudge> ();
					tj.CarryBlock = this.gameObject;
				}
			}
		}
	}
	void FlashBlock(){
		// Alpha follows the clock's milliseconds. sita = 2*ms/314 runs from about 0 to 6.36
		// radians, so the cosine cycles roughly once per second. alpha = (cos+2.2)/3 then ranges
		// from 0.4 up to 1.067 and is clamped to 1.
		if (alphasita > 2 * Mathf.PI) {
			alphasita = 0;
		}
		alphasita = 2f * DateTime.Now.Millisecond / 314;
		alpha = (Mathf.Cos (alphasita) + 2.2f) / 3;
		if (alpha > 1) {
			alpha = 1;
		}
		spriterenderer.color = new Color (1, 1, 1, alpha);
	}
	void Drag(){
		// In debug mode the mouse position is used; otherwise the first touch is read.
		if (Player.GetComponent<DebugGame> ().is_debug) {
			setPosition = Input.mousePosition;

		} else {
			Touch toucha = Input.GetTouch (0);
			setPosition = toucha.position;
		}
		// The z of 10 is the distance from the camera used by ScreenToWorldPoint. It is replaced
		// afterwards by -2 as the block's depth.
		setPosition.z = 10;
		if (Player.GetComponent<GameMode> ().gamemode == GameMode.Gamemode.game) {
			MainCamera = GameObject.FindWithTag ("MainCamera");
		} else if (Player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.game) {
			MainCamera = GameObject.Find ("MoveCamera");
		}
		if (AroundCamera.GetComponent<Camera> ().depth == 0) {
			MainCamera = AroundCamera;
		}
		setPosition = MainCamera.GetComponent<Camera> ().ScreenToWorldPoint (setPosition);
		// Rounding snaps to the integer grid. For example, world x 3.4 becomes 3, and a left
		// offset then places the block at 2.5.
		setPosition.x = Mathf.Round (setPosition.x);
		setPosition.y = Mathf.Round (setPosition.y);
		setPosition.z = -2;
		// The sound plays only when the snapped target differs from the current position, so
		// holding still is silent. Converting to Vector2 ignores the z difference.
		if (Vector2.Distance (setPosition + offset, this.gameObject.transform.position) != 0) {
			Player.GetComponent<SEManager> ().SEShot (CarrySE);
		}
		this.gameObject.transform.position = setPosition + offset;
	}
	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.tag == "Charactor" && CarryMode ()) {
			ablemove = false;
			spriterenderer.color = new Color (1, 1, 1, 1.0f);
		}
	}
	/// <summary>
	/// During play, overlapping any of these named sensors locks the block and restores full
	/// opacity. The under-block sensor counts only when it belongs to a placed "Block".
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if (CarryMode ()) {
			if (other.name == "BlockJudge(FrontJump)") {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
			if (other.name == "GroundJudge") {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
			if (other.name == "BlockJudge3(JumpCancel)" && other.gameObject.GetComponentInParent<JumpJudge> ().frontblock == true) {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
			if (other.name == "E_ReturnJudge") {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
			if (other.name == "EnemyGroundJudge") {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
			if (other.name == "UnderblockJudge" && other.transform.parent.tag == "Block") {
				ablemove = false;
				spriterenderer.color = new Color (1, 1, 1, 1.0f);
			}
		}
	}
	/// <summary>
	/// Returns true in every mode except pause and title, so contacts while paused or on the title
	/// screen do not lock the block.
	/// </summary>
	bool CarryMode(){
		if (Player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.pause && Player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.title) {
			return true;
		}
		return false;
	}
}

/*
 * Keeps a set of world pages lined up with the ScrollRect's current content and swaps the content
 * to a neighbour page after a drag. The page that is the content records its position while the
 * mouse is held and calls ChangeWorld on release. Every other page places itself 1299 units per
 * world of distance from the content, with the offset held at the first and last world. Pages are
 * linked through pre_world and next_world, and the last reachable world comes from the saved
 * World.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentManager : MonoBehaviour {
	public int World_num;
	Vector3 pos;
	GameObject ScrollView;
	public RectTransform pre_world;
	public RectTransform next_world;
	int Max_World;
	bool is_input;
	
	// Use this for initialization
	void Start () {
		Max_World = PlayerPrefs.GetInt ("World");
		ScrollView = GameObject.Find ("ScrollView");
		ContentSet ();
	}
	
	// Update is called once per frame
	void Update () {
		ContentSet ();
	}

	void LeftEdge(){//一番左のワールドの端
		if (gameObject.GetComponent<RectTransform> ().localPosition.x > 0) {
			Vector3 local = gameObject.GetComponent<RectTransform> ().localPosition;
			local.x = 0;
			gameObject.GetComponent<RectTransform> ().localPosition = local;
		}
	}

	void RightEdge(){//一番右のワールドの端
		if (gameObject.GetComponent<RectTransform> ().localPosition.x < 0) {
			Vector3 local = gameObject.GetComponent<RectTransform> ().localPosition;
			local.x = 0;
			gameObject.GetComponent<RectTransform> ().localPosition = local;
		}
	}
		
	void ContentSet(){//Contentの値と画面移動の処理
		if (ScrollView.GetComponent<ScrollRect>().content == gameObject.GetComponent<RectTransform> ()) { //Contentと同じの場合
			if(Input.GetMouseButton(0)){
				// This resets on each held frame, so the release below runs ChangeWorld once per
				// press.
				is_input = false;
				pos = ScrollView.GetComponent<ScrollRect>().content.localPosition; //移動してるときにその値をとる
			}
			if(Input.GetMouseButtonUp(0)  && !is_input){
				ChangeWorld();
				is_input=true;
			}
		}else if(ScrollView.GetComponent<ScrollRect>().content != gameObject.GetComponent<RectTransform> ()){
			Vector3 pos = gameObject.GetComponent<RectTransform> ().localPosition;
			int differ = ScrollView.GetComponent<ScrollRect>().content.GetComponent<ContentManager>().World_num - World_num;//Contentとのワールド数の差
			// Example: if the content is World 3 at x = -100 and this page is World 2, then differ
			// is 1 and x = -1299 - 100 = -1399.
			pos.x = -differ * 1299 + ScrollView.GetComponent<ScrollRect>().content.localPosition.x;//Contentに対しての現在位置

			// When the content is world 1, positions past the resting offset snap back to it; the
			// last-world check below mirrors this in the other direction.
			if(ScrollView.GetComponent<ScrollRect>().content.GetComponent<ContentManager>().World_num==1 && pos.x > -differ * 1299){//一番左のとき
				pos.x = -differ * 1299;
			}
			if(ScrollView.GetComponent<ScrollRect>().content.GetComponent<ContentManager>().World_num==Max_World && pos.x < -differ * 1299){//一番右のとき
				pos.x = -differ * 1299;
			}
			gameObject.GetComponent<RectTransform> ().localPosition = pos;
		}
		
		if (World_num == 1)
			LeftEdge ();
		if (World_num == Max_World)
			RightEdge ();
	}

	//Contentの変え方
	void ChangeWorld(){
		RectTransform ChangedContent; //Content_Number　かその前後
		// A drag beyond 70 units moves to the next or previous page if one exists; shorter drags
		// keep the current page.
		if (pos.x < -70.0f && World_num != Max_World) { //右に動いた
			ChangedContent = next_world;
		} else if (pos.x > 70.0f && World_num != 1) { //左に動いた
			ChangedContent = pre_world;
		} else { //移動なし
			ChangedContent = gameObject.GetComponent<RectTransform> ();
		}

		if (ChangedContent != gameObject.GetComponent<RectTransform> ()) {
			ScrollView.GetComponent<ScrollRect> ().content = ChangedContent;
		}

		// This saves this page's World_num, the page that was the content when the drag began;
		// ScrollViewManager restores it on the next start.
		if (PlayerPrefs.GetInt ("LastContent") != World_num) {
			PlayerPrefs.SetInt ("LastContent", World_num);
		}
	}
}

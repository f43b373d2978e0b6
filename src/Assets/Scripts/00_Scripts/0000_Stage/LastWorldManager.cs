/*
 * On start, unless world 8 is already saved, checks Item1 to Item56; only when every one equals 2
 * does it save World as 8 and set is_completed for this scene.
 */
using UnityEngine;

public class LastWorldManager : MonoBehaviour {

	public bool is_completed=false;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("World") != 8) {
			for (int i = 1; i <= 56; i ++) {
				if(PlayerPrefs.GetInt("Item" + i) != 2)
					break;
				else if(i == 56){
					PlayerPrefs.SetInt ("World", 8);
					is_completed = true;
				}
			}
		}
	}
}

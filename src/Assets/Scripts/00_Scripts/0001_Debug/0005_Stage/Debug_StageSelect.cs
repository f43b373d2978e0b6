/*
 * Debug buttons that edit saved progress. StageSelect steps Stage up, capped at 64, or down, and
 * then recomputes World from it at eight stages per world. The two StageAp methods jump to preset
 * save states with items filled in.
 */
using UnityEngine;

public class Debug_StageSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void StageSelect(bool up){
		if (!up || PlayerPrefs.GetInt ("Stage") < 64) {
			if (up)
				PlayerPrefs.SetInt ("Stage", PlayerPrefs.GetInt ("Stage") + 1);
			else 
				PlayerPrefs.SetInt ("Stage", PlayerPrefs.GetInt ("Stage") - 1);

			// Example: Stage 57 gives World 8, Stage 49 gives 7 and Stage 8 gives 1.
			if(PlayerPrefs.GetInt("Stage") > 56)
				PlayerPrefs.SetInt("World",8);
			else if(PlayerPrefs.GetInt("Stage") > 48)
				PlayerPrefs.SetInt("World",7);
			else if(PlayerPrefs.GetInt("Stage") > 40)
				PlayerPrefs.SetInt("World",6);
			else if(PlayerPrefs.GetInt("Stage") > 32)
				PlayerPrefs.SetInt("World",5);
			else if(PlayerPrefs.GetInt("Stage") > 24)
				PlayerPrefs.SetInt("World",4);
			else if(PlayerPrefs.GetInt("Stage") > 16)
				PlayerPrefs.SetInt("World",3);
			else if(PlayerPrefs.GetInt("Stage") > 8)
				PlayerPrefs.SetInt("World",2);
			else
				PlayerPrefs.SetInt("World",1);
		}
	}

	/// <summary>
	/// Makes stage 56 current, with Item2 to Item55 set to 2, Item1 set to 1, SuddenLineNum 55 and
	/// MiddleLine 6.
	/// </summary>
	public void StageAp1(){
		PlayerPrefs.SetInt ("MiddleLine", 6);
		PlayerPrefs.SetInt ("Stage",56);
		PlayerPrefs.SetInt ("World", 7);
		PlayerPrefs.SetInt ("SuddenLineNum", 55);
		for (int j = 1; j <=55; j ++) {
			if (j != 1) {
				PlayerPrefs.SetInt ("Item" + j, 2);
			} else {
				PlayerPrefs.SetInt ("Item" + j, 1);
			}
		}
	}

	/// <summary>
	/// Does the same for stage 64, with Item57 set to 1 and World left at 7.
	/// </summary>
	public void StageAp2(){
		PlayerPrefs.SetInt ("MiddleLine", 7);
		PlayerPrefs.SetInt ("Stage",64);
		PlayerPrefs.SetInt ("World", 7);
		PlayerPrefs.SetInt ("SuddenLineNum", 63);
		for (int j = 1; j <=63; j ++) {
			if (j != 57) {
				PlayerPrefs.SetInt ("Item" + j, 2);
			} else {
				PlayerPrefs.SetInt ("Item" + j, 1);
			}
		}
	}
}

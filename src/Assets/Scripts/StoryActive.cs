/*
 * Shows this image at full opacity only while saved progress unlocks storynum: World above
 * storynum, Stage above 56 for story 7, or ItemComplete 1 for story 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryActive : MonoBehaviour
{
	public int storynum;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (PlayerPrefs.GetInt ("World") > storynum || (storynum == 7 && PlayerPrefs.GetInt ("Stage") > 56) || (storynum == 8 && PlayerPrefs.GetInt ("ItemComplete") == 1)) {
			this.gameObject.SetActive (true);
			this.gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		} else {
			this.gameObject.SetActive (false);
		}
	}
}

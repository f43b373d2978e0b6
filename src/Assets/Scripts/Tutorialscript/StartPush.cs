/*
 * GoGame clicks and fades to the menu scene, but goes to Tutorial instead while the saved StartUp
 * flag is 0.
 */
using UnityEngine;

public class StartPush : MonoBehaviour
{
    SEManager semanager;
    public string menu;
	// Use this for initialization
	void Start ()
	{
        semanager = this.gameObject.GetComponent<SEManager>();
    }
    public void GoGame()
    {
        semanager.ClickSE();
		if (PlayerPrefs.GetInt ("StartUp") == 0) {
			menu = "Tutorial";
		}
        FadeManager.Instance.LoadLevel(menu, 0.35f);
    }
}

/*
 * Unlocks hints after an ad. Start builds the hint order, shuffling and saving it to PlayerPrefs
 * on first use and otherwise reloading it from the Hintnumber keys. ShowHint starts an ad, and
 * Update then polls the ad manager's is_Watched flag and runs DisplayHint. DisplayHint raises the
 * saved watched count, reveals hint blocks in the stored order, hides the menu and destroys the
 * popup. The count is copied into MenuManager and HintSwitch so the three objects hold the same
 * value.
 */
using UnityEngine;

public class HintPublishTrigger : MonoBehaviour
{
        SEManager semanager;
        GameObject player;
        GameObject PreGameObj;
        GameObject AroundCamera;
        GameObject BackMenu;

        GameObject hintswitch;


        GameObject hint;
        GameObject[] hintblock;
        int[] hintnumber;
        public int watchnum;
        /// <summary>
        /// Hints still locked after the latest unlock; for example, 5 hints with 2 watched gives 3.
        /// </summary>
        public int restnum;



        // Use this for initialization
        void Start ()
        {
                player = GameObject.FindWithTag ("Player");
                PreGameObj = GameObject.Find ("PreGameObj");
                AroundCamera = GameObject.Find ("AroundCamera");
                BackMenu = GameObject.Find ("BackMenu");
                semanager = player.GetComponent< SEManager > ();

                hintswitch = GameObject.Find ("Hint_Switch");

                HintPre ();

    }

    void Update() {
        if (FindObjectOfType<UnityAdsManager> ().is_Watched) {
            DisplayHint ();
        }
    }

    void HintPre() {
        watchnum = PlayerPrefs.GetInt ("WatchHintcount");


        transform.parent.parent.GetComponent<MenuManager> ().watchnum = watchnum;

        hint = GameObject.FindWithTag ("Hint");
        hintblock = new GameObject[hint.transform.childCount];

        hintnumber = new int[hint.transform.childCount];
        // A count of 0 means no order was saved yet, so a fresh shuffle is made; otherwise the
        // saved order is reused so already-unlocked hints stay the same.
        if (watchnum == 0)
        {
            for (int i = 0; i < hint.transform.childCount; i++)
            {
                hintnumber[i] = i;
            }
            Swap();
        }
        else {
            for (int i = 0; i < hint.transform.childCount; i++)
            {
                hintnumber[i] = PlayerPrefs.GetInt("Hintnumber" + i);
            }
        }
    }

    /// <summary>
    /// Swaps each slot with a random one, then saves the order and copies it into HintSwitch so
    /// both reveal hints in the same order.
    /// </summary>
    void Swap ()
	{
		for (var i = 0; i < hint.transform.childCount; ++i)
		{
			var index = Random.Range(0, hint.transform.childCount);
			var tmp = hintnumber[index];
			hintnumber[index] = hintnumber[i];
			hintnumber[i] = tmp;
		}

        for (int j = 0; j < hint.transform.childCount; j++)
        {
            PlayerPrefs.SetInt("Hintnumber" + j, hintnumber[j]);
            hintswitch.GetComponent<HintSwitch>().hintnumber[j] = hintnumber[j];
        }
    }

    public void ShowHint () {
		semanager.ClickSE ();
		PreGameObj.SetActive (true);

		hintswitch.GetComponent<HintSwitch>().on_switch = true;

		FindObjectOfType<UnityAdsManager> ().Show ();
	}

        void DisplayHint ()
        {
                // The cap at the child count means a watch after all hints are unlocked only
                // re-applies the reveal.
                if (watchnum < hint.transform.childCount) {
                        watchnum++;
                        PlayerPrefs.SetInt ("WatchHintcount", watchnum);
                        transform.parent.parent.GetComponent<MenuManager> ().watchnum = watchnum;

                        hintswitch.GetComponent<HintSwitch>().watchnum = watchnum;

                        restnum = hint.transform.childCount - watchnum;
                }

                for (int i = 0; i < hint.transform.childCount; i++) {
                        hintblock [i] = hint.transform.GetChild (i).gameObject;
                }
            // Reveals the first watchnum entries of the order; for example, order {2,0,1} with
            // watchnum 2 lights blocks 2 and 0.
            for (int i = 0; i < watchnum; i++) {
                hintblock [hintnumber [i]].GetComponent<HintBlockScript> ().on_hint = true;
            }
            AroundCamera.GetComponent<Camera> ().depth = 0;
            transform.parent.parent.gameObject.SetActive (false);
            // Reset so later polls of is_Watched do not reveal again.
            FindObjectOfType<UnityAdsManager> ().is_Watched = false;
            Destroy (transform.parent.gameObject);
        }

        public void DestroyPopup ()
        {
			Destroy (transform.parent.gameObject);
        }
		
}

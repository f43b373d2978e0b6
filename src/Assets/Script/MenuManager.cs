/*
 * Backs an in-game menu. Start reads the watched-hint count and builds a shuffled hint order.
 * While any hint is locked, ShowMap opens the Menu_HintPublish popup showing how many remain; once
 * all are unlocked, it reveals every hint block, turns the hint switch on and closes the menu.
 * DisactiveMenuUI closes the menu and restores normal speed. HintPublishTrigger writes watchnum
 * back here after each ad.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{

        SEManager semanager;
        GameObject player;
        public GameObject PreGameObj;
        public GameObject AroundCamera;
        public GameObject BackMenu;


        GameObject hint;
        GameObject[] hintblock;
        /// <summary>
        /// This order is never saved or shared; it is used only when every hint is unlocked, so all
        /// blocks are lit whatever the order.
        /// </summary>
        int[] hintnumber;
        /// <summary>
        /// Unlocked hint count; HintPublishTrigger writes it and CurrentHintUI reads it.
        /// </summary>
        public int watchnum;
        int restnum;

        // Use this for initialization
        void Start ()
        {
                player = GameObject.FindWithTag ("Player");
                semanager = player.GetComponent< SEManager > ();
                HintPre ();
        }

        void HintPre() {
                watchnum = PlayerPrefs.GetInt ("WatchHintcount");

                hint = GameObject.FindWithTag ("Hint");
                hintblock = new GameObject[hint.transform.childCount];
                hintnumber = new int[hint.transform.childCount];
                for (int i = 0; i < hint.transform.childCount; i++) {
                        hintnumber[i] = i;
                }
                Swap ();
        }

        void Swap ()
        {
                for (var i = 0; i < hint.transform.childCount; ++i) {
                        var index = Random.Range (0, hint.transform.childCount);
                        var tmp = hintnumber [index];
                        hintnumber [index] = hintnumber [i];
                        hintnumber [i] = tmp;
                }
        }

        public void ShowMap ()
        {
                SEShot ();
                if (watchnum != hint.transform.childCount) {
                        GameObject _temp = (GameObject)Resources.Load ("Menu_HintPublish");
                        _temp = (GameObject)Instantiate (_temp, _temp.transform.position, Quaternion.identity);
                        _temp.transform.parent = GameObject.Find ("MenuUI").transform;
                        _temp.transform.localPosition = Vector3.zero;
                        _temp.transform.localScale = new Vector3 (1, 1, 1);
                         // For example, 5 hints with 2 watched gives restnum 3, which picks sprite
                         // popup_2_3.
                         restnum = hint.transform.childCount - watchnum;

                    // Only the child named PopupHintNumber under Menu_HintPop gets the count
                    // sprite.
                    foreach (Transform child in _temp.transform.FindChild ("Menu_HintPop")) {
                                if (child.name == "PopupHintNumber") {
                                        child.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> ("popup_2_" + restnum);
                                }
                        }
                } else {

                        PreGameObj.SetActive (true);

                        if (watchnum < hint.transform.childCount) {
                    Debug.Log (hintnumber [watchnum]);
                    watchnum++;
                        }

            for (int i = 0; i < hint.transform.childCount; i++) {
                hintblock [i] = hint.transform.GetChild (i).gameObject;
            }
            // watchnum equals the child count on this path, so every hint block gets on_hint.
            for (int i = 0; i < watchnum; i++) {
                hintblock [hintnumber [i]].GetComponent<HintBlockScript> ().on_hint = true;
            }
            // Turning the switch on makes HintSwitch show the hint display on its following
            // updates.
            GameObject.Find ("HintSwitchManager").GetComponentInChildren<HintSwitch> ().on_switch = true;

            AroundCamera.GetComponent<Camera> ().depth = 0;
            this.gameObject.SetActive (false);
        }
    }

		public void DisactiveMenuUI () {

            SEShot ();
            // Setting timeScale to 1 ends a pause or the doubled speed when the menu closes.
            Time.timeScale = 1.0f;
            // Title mode is left as it is; any other mode goes back to game.
            if (player.GetComponent<GameMode> ().gamemode != GameMode.Gamemode.title) {
                    player.GetComponent<GameMode> ().gamemode = GameMode.Gamemode.game;
            }
            this.gameObject.SetActive (false);
        }

        private void SEShot ()
        {
                semanager.ClickSE ();
        }
}

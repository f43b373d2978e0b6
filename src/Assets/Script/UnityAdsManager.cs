/*
 * Initializes Unity Ads on Awake and shows an ad on request. The result callback sets is_Watched
 * on any result except Failed, and HintPublishTrigger polls that flag to unlock a hint. On
 * failure, the callback places a Hint_error popup under MenuUI.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
        public bool is_Watched;

        private string id;

        void Awake ()
        {
                AdvLoad ();
        }

        private void AdvLoad ()
        {
                if (Advertisement.isSupported) {
                        string gameId = "YOUR_UNITY_ADS_GAME_ID";
                        Advertisement.allowPrecache = true;
                        id = gameId;
                        Advertisement.Initialize (gameId, false);
                } else {
                        Debug.Log ("Platform not supported");
                }
        }

        public void Show ()
        {
                // Initializes again here if Awake's call has not finished initializing.
                if (!Advertisement.isInitialized) {
                        Advertisement.Initialize (id, false);
                }

                ShowOptions options = new ShowOptions ();
                // Pauses the game while the ad plays.
                options.pause = true;

                options.resultCallback = (result) => {
                        // Skipped ads also count, because only Failed is excluded.
                        if (result != ShowResult.Failed) {
                                is_Watched = true;
                        }
                        if (result == ShowResult.Failed) {
                        GameObject _temp = (GameObject)Instantiate (Resources.Load ("Hint_error"));
                        _temp.transform.parent = GameObject.Find ("MenuUI").transform;
                        _temp.transform.localPosition = Vector2.zero;
                    }
                };
                Advertisement.Show (null, options);
        }
}

/*
 * Keeps a single banner-ad object across scene loads: a later copy destroys itself in Awake, and
 * the kept one creates and shows a bottom banner.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
	public bool changesceneend;
	public bool is_popup;

	static AdMobManager instance;
	BannerView bannerView;

	void Awake ()
	{
		//シーンをまたいで一つだけ残す
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (this.gameObject);
		changesceneend = true;
		ShowBanner ();
	}

	//画面下にバナーを表示
	public void ShowBanner ()
	{
		// The banner is built and loaded only once; later calls just show it again, until
		// DestroyBanner clears it.
		if (bannerView == null) {
			string adUnitId = "YOUR_ADMOB_BANNER_ID";
			bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd (new AdRequest.Builder ().Build ());
		}
		bannerView.Show ();
	}

	public void DestroyBanner ()
	{
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		}
	}
}

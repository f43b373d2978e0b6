// Stand-in for the rest of the Google Mobile Ads plugin (GoogleMobileAds.Api) beside
// src/GoogleMobileAdsScripts/Api/Enums.cs: only what AdMobManager calls. No ad network here:
// a banner is loaded, shown or destroyed and says so.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);
		public readonly int Width, Height;

		public AdSize (int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) { Debug.Log ("BannerView: " + adUnitId + " loaded"); }
		public void Show () { Debug.Log ("BannerView: " + adUnitId + " shown at " + position); }
		public void Destroy () { Debug.Log ("BannerView: " + adUnitId + " destroyed"); }
	}
}

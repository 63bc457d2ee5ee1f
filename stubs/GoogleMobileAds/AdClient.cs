// Stand-in for the Google Mobile Ads plug-in's native ad client: no ad network; it logs create,
// load, show, hide and destroy. An interstitial counts as loaded after LoadAd until it is shown.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds
{
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		string kind = "ad";
		bool loaded;

		void log(string what) { Debug.Log("[google ads] " + kind + " " + what); }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { kind = "banner"; log("created at " + position); }
		public void CreateInterstitialAd(string adUnitId) { kind = "interstitial"; log("created"); }
		public void LoadAd(AdRequest request) { loaded = true; log("loaded"); }
		public bool IsLoaded() { return loaded; }
		public void ShowBannerView() { log("shown"); }
		public void HideBannerView() { log("hidden"); }
		public void ShowInterstitial() { loaded = false; log("shown"); }
		public void DestroyBannerView() { log("destroyed"); }
		public void DestroyInterstitial() { log("destroyed"); }
	}
}

using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Creates and loads the bottom banner and the interstitial, and shows them on ShowBanner and
/// ShowInterstitial only while ads have not been bought.
/// </summary>
public class GoogleMobileAdsImplement : MonoBehaviour {

	public string banner_id;
	public string interstitial_id;

	private IGoogleMobileAdsBannerClient banner;
	private IGoogleMobileAdsInterstitialClient interstitial;

	// Awake, so both exist before main_menu's Start asks for the banner.
	void Awake()
	{
		banner = new AdClient();
		banner.CreateBannerView(banner_id, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest.Builder().Build());

		interstitial = new AdClient();
		interstitial.CreateInterstitialAd(interstitial_id);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowBanner()
	{
		if(purchase_succeeded.should_show_ads && banner != null)
		{
			banner.ShowBannerView();
		}
	}

	public void ShowInterstitial()
	{
		if(purchase_succeeded.should_show_ads && interstitial != null && interstitial.IsLoaded())
		{
			interstitial.ShowInterstitial();
			// The next one is loaded at once, so it is ready for the next request.
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void finish_ads()
	{
		if(banner != null)
		{
			banner.DestroyBannerView();
			banner = null;
		}
		if(interstitial != null)
		{
			interstitial.DestroyInterstitial();
			interstitial = null;
		}
	}
}

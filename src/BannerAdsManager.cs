using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns the menu banner. Pixel_Ads_Manager asks for it through the static instance.
/// </summary>
public class BannerAdsManager : MonoBehaviour {
	public static BannerAdsManager instance;
	public BannerView bannerView;

	void Awake () {
		instance = this;
	}

	public void RequestBanner () {
		bannerView = new BannerView(AdIDs.Admob_ID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}
}

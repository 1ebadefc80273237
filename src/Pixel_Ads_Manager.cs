/*
 * Requests a banner through BannerAdsManager when the Menu scene starts, and destroys it when this
 * component is disabled.
 */
using UnityEngine;

public class Pixel_Ads_Manager : MonoBehaviour
{
	void Start ()
	{
			if (Application.loadedLevelName == "Menu") {
					print ("Menu Banner Ad is shown");
					//Request Banner
					RequestBanner ();
			}
	}

	void Update ()
	{
	}


	public void RequestBanner ()
	{
				BannerAdsManager.instance.RequestBanner ();
	}

	public void DestroyBanner ()
	{
				BannerAdsManager.instance.bannerView.Destroy ();
				print ("Banner Ad Destroyed");

	}

	void OnDisable ()
	{
		DestroyBanner ();
	}


}

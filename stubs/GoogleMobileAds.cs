// Stand-in for the ad network's plug-in (banner and interstitial): no ad is fetched or drawn; each
// call is logged, and a load succeeds at once.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView {
		readonly string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { Debug.Log("Banner loaded: " + adUnitId); }
		public void Destroy () { Debug.Log("Banner destroyed: " + adUnitId); }
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) {
			loaded = true;
			Debug.Log("Interstitial loaded: " + adUnitId);
		}

		public bool IsLoaded () { return loaded; }

		public void Show () {
			loaded = false;
			Debug.Log("Interstitial shown: " + adUnitId);
		}
	}
}

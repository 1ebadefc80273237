using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

/// <summary>
/// Sits in the first scene and lives through every scene load. It reads the settings and the
/// remote XML on start, shows the level popups and times the interstitials.
/// </summary>
public class IntegerAdsManager : IntegerReadXML {
	public static IntegerAdsManager Instance;

	// The next interstitial is loaded requestAt seconds after adshowenAt, the time the last one was
	// shown. readDataToVariables sets both from the settings' ad delay.
	public static float
		requestAt,
		adshowenAt;

	private InterstitialAd interstitial;
	private AdDetails shownPopup;

	void Start () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
		AdIDs.GetAllIDs();
		// readDataToVariables starts no scene load on the very first launch, so it is started here.
		if(!PlayerPrefs.HasKey("firstsessionCount"))
		{
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
		}
		StartCoroutine(LoadXMLData());
	}

	void Update () {
		if(interstitial == null && Time.time - adshowenAt >= requestAt)
		{
			interstitial = new InterstitialAd(AdIDs.Admob_ID);
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	/// <summary>
	/// Shows the popup of that state when popups are on. Its icons appear as their textures arrive.
	/// </summary>
	public void ShowPopupAd (GameState state) {
		if(CurrentIDPopupInfo != "1")
		{
			return;
		}
		if(state == GameState.MENU)
		{
			shownPopup = MenuPopup;
			StartCoroutine(saveMenuTextures());
		}
		else if(state == GameState.LEVEL_COMPLETE)
		{
			shownPopup = LevelCompletePopup;
			StartCoroutine(saveLevelCompleteTextures());
		}
		else
		{
			shownPopup = LevelFailPopup;
			StartCoroutine(saveLevelFailTextures());
		}
	}

	/// <summary>
	/// Waits the state's delay, then shows a loaded interstitial unless one was shown less than
	/// AdDelayTime seconds ago.
	/// </summary>
	public void ShowAd (GameState state) {
		StartCoroutine(ShowAdAfterDelay(state));
	}

	IEnumerator ShowAdAfterDelay (GameState state) {
		if(state == GameState.LEVEL_FAIL)
		{
			yield return new WaitForSeconds(float.Parse(levelFailAddDelay));
		}
		else if(state == GameState.LEVEL_COMPLETE)
		{
			yield return new WaitForSeconds(float.Parse(levelCompAddDelay));
		}
		if(CanShowAd && interstitial != null && interstitial.IsLoaded() && Time.time - adshowenAt >= AdIDs.AdDelayTime)
		{
			interstitial.Show();
			interstitial = null;
			adshowenAt = Time.time;
		}
	}

	void OnGUI () {
		if(shownPopup == null)
		{
			return;
		}
		float iconSize = Screen.width * 0.35f;
		if(CurrentIDLeftPopupInfo == "1" && shownPopup.LeftIconTexture != null &&
		   GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f, iconSize, iconSize), shownPopup.LeftIconTexture))
		{
			Application.OpenURL(shownPopup.LeftIconURL);
			shownPopup = null;
		}
		else if(CurrentIDRightPopupInfo == "1" && shownPopup.RightIconTexture != null &&
		        GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.4f, iconSize, iconSize), shownPopup.RightIconTexture))
		{
			Application.OpenURL(shownPopup.RightIconURL);
			shownPopup = null;
		}
		else if(GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "X"))
		{
			shownPopup = null;
		}
	}
}

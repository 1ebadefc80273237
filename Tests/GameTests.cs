using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RemoteSettingsTests {
	/// <summary>
	/// The publisher attribute of the shipped file; Remote swaps it so that PublisherName tells the
	/// main, backup and bundled sources apart.
	/// </summary>
	const string Publisher = "name=\"Example+Studio\"";

	[Fact]
	public void FirstLaunchReadsTheSettingsAndTheManagerLoadsNextLevel () {
		Launch.Prepare();
		// Run(0.4f) is 20 frames; the first launch builds no menu ad, although IsMenuAdOn is set.
		IntegerAdsManager manager = Launch.Run(0.4f);
		Assert.Contains("current id info : 1_appodealdata_admobdata_0 :: PROMO2015", EngineHost.Log);
		Assert.True(manager.IsMenuAdOn);
		Assert.Null(UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>());
		Assert.Equal(Player.FirstScene, Application.loadedLevelName);
		// The Menu arrives between 0.4 s and 0.6 s of game time.
		EngineHost.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("firstsessionCount"));
	}

	[Fact]
	public void LaterLaunchWhoseMenuAdImageFailsLoadsNextLevelAfterLevelLoadTime () {
		// main.xml names an image that does not exist, so its WWW read fails; the Menu must still
		// load, here between 0.4 s and 0.7 s.
		Launch.Prepare(main: Launch.Remote("mpad_portrait.png", "missing.png"));
		Launch.LaterLaunch();
		Launch.Run(0.4f);
		Assert.Equal(Player.FirstScene, Application.loadedLevelName);
		EngineHost.Run(0.3f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsComeFromMainUrlElseBackupUrlElseTheBundledFile () {
		// main.xml and backup.xml are written only when given, so a missing one fails its WWW read
		// and the next source is tried.
		Launch.Prepare(main: Launch.Remote(Publisher, "name=\"Main\""), backup: Launch.Remote(Publisher, "name=\"Backup\""));
		Assert.Equal("Main", Launch.Run().PublisherName);
		Launch.Prepare(backup: Launch.Remote(Publisher, "name=\"Backup\""));
		Assert.Equal("Backup", Launch.Run().PublisherName);
		Launch.Prepare();
		Assert.Equal("Example+Studio", Launch.Run().PublisherName);
		// A page with no settings in it counts as a failed source, like a missing file.
		const string Page = "<html><body><p>Maintenance<br></body></html>";
		Launch.Prepare(main: Page, backup: Launch.Remote(Publisher, "name=\"Backup\""));
		Assert.Equal("Backup", Launch.Run().PublisherName);
		Launch.Prepare(main: Page, backup: Page);
		Assert.Equal("Example+Studio", Launch.Run().PublisherName);
		Launch.Prepare(main: Launch.Remote(Publisher, "name=\"Main\""));
		Launch.LaterLaunch();
		// Offline, the bundled file wins although main.xml exists, no menu ad is built, and the
		// Menu still loads within 0.5 s.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Equal("Example+Studio", Launch.Run().PublisherName);
		Assert.Null(UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>());
		EngineHost.Run(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ShortAdDelaysAreClampedAndPerGameValuesOverride () {
		Launch.Prepare();
		IntegerAdsManager manager = Launch.Run();
		// With these values IntegerAdsManager.Update loads an interstitial in the first frame,
		// since 0 - (-30) = 30 is at least 15.
		Assert.Equal(new float[] { 30, 15, -30 }, new[] { AdIDs.AdDelayTime, IntegerAdsManager.requestAt, IntegerAdsManager.adshowenAt });
		Assert.Equal("market://search?q=pub:Example+Studio&exit=1", manager.ExitPageURL);
		// main.xml fills the per-game ad delay and the exit page that the shipped file leaves
		// empty.
		Launch.Prepare(main: Launch.Remote("adtoaddelay=\"\"", "adtoaddelay=\"10\"").Replace("exithtml=\"\"", "exithtml=\"http://exit.page\""));
		manager = Launch.Run();
		Assert.Equal(new float[] { 10, 1, -1 }, new[] { AdIDs.AdDelayTime, IntegerAdsManager.requestAt, IntegerAdsManager.adshowenAt });
		Assert.Equal("http://exit.page", manager.ExitPageURL);
	}

	[Fact]
	public void PortraitGamesReadMg1AndImg1AndLandscapeGamesMg2AndImg2 () {
		Launch.Prepare();
		Launch.LaterLaunch();
		IntegerAdsManager manager = Launch.Run();
		Assert.EndsWith("p=1", manager.MoreGamesURL);
		Assert.EndsWith("mpad_portrait.png", manager.MenuAdImageURL);
		Launch.Prepare(settings: s => s.Replace("True</IsPortraitGame>", "False</IsPortraitGame>"));
		Launch.LaterLaunch();
		manager = Launch.Run();
		Assert.EndsWith("p=2", manager.MoreGamesURL);
		Assert.EndsWith("mpad_landscape.png", manager.MenuAdImageURL);
	}

	[Fact]
	public void TheBundledFileIsFoundWithXmlInItsName () {
		// Resources.Load appends the extension itself, so the stored name must lose its .xml to be
		// found.
		Launch.Prepare(settings: s => s.Replace(">allcomman<", ">allcomman.xml<"));
		Assert.Equal("Example+Studio", Launch.Run().PublisherName);
		Assert.Equal("allcomman", AdIDs.Resources_XML_FileName);
	}

	[Fact]
	public void SaveAdDetailsThenGetAdDetailsGivesBackEveryValue () {
		Launch.Prepare();
		// The count of 18 fails when a field is added or removed, so a new field cannot miss this
		// round trip.
		FieldInfo[] fields = typeof(AdIDs).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && f.Name != "AdDelayTime").ToArray();
		Assert.Equal(18, fields.Length);
		foreach (FieldInfo f in fields) {
			// A string gets its own name, an int 7, a float 1.5 and a bool false; a field of any
			// other type would make SetValue throw.
			f.SetValue(null, f.FieldType == typeof(string) ? "saved " + f.Name : f.FieldType == typeof(int) ? 7 : f.FieldType == typeof(float) ? 1.5f : (object)false);
		}
		object[] saved = fields.Select(f => f.GetValue(null)).ToArray();
		IntegerReadXML.SaveAdDetails();
		foreach (FieldInfo f in fields) {
			// Each field is reset to a value unlike the saved one, so the arrays match only if
			// GetAllIDs reads every value back.
			f.SetValue(null, f.FieldType == typeof(bool) ? true : f.FieldType == typeof(string) ? null : Activator.CreateInstance(f.FieldType));
		}
		AdIDs.GetAllIDs();
		Assert.Equal(saved, fields.Select(f => f.GetValue(null)).ToArray());
	}
}

public class MenuAdTests {
	static IntegerAdsManager ShowMenuAd (string main = null) {
		Launch.Prepare(main: main);
		Launch.LaterLaunch();
		return Launch.Run();
	}

	[Fact]
	public void MenuAdCoversTheCameraAndATapOnItOpensTheStoreAndLoadsNextLevel () {
		IntegerAdsManager manager = ShowMenuAd();
		MenuAdButtonHandler overlay = UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>();
		// Orthographic size 5 gives a view 10 high and 10 × 1080/1920 = 5.625 wide, so the image's
		// scale covers the camera.
		Assert.Equal(new Vector3(5.625f, 10, 1), overlay.MenuAd.transform.localScale);
		Assert.Same(manager.MenuAdTexture, overlay.MenuAd.GetComponent<Renderer>().material.mainTexture);
		Assert.False(manager.loadingObj[0].activeSelf);
		// Screen (540, 600) maps to world (0, -1.875), since (600/1920 - 0.5) × 10 = -1.875: on
		// the image, below the close button.
		EngineHost.Touch(540, 600);
		EngineHost.Run(0.1f);
		Assert.Contains("OpenURL market://details?id=com.example.racer", EngineHost.Log);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PerGameMpadReplacesTheImageAndTheStoreLink () {
		string image = "file://" + Launch.Repo + "/src/Server/mpad_landscape.png";
		IntegerAdsManager manager = ShowMenuAd(Launch.Remote("mpad=\"\" mpadlinkto=\"\"", "mpad=\"" + image + "\" mpadlinkto=\"market://details?id=com.example.puzzle\""));
		Assert.Equal(image, manager.MenuAdImageURL);
		EngineHost.Touch(540, 600);
		EngineHost.Frame();
		Assert.Contains("OpenURL market://details?id=com.example.puzzle", EngineHost.Log);
	}

	[Fact]
	public void TheCloseButtonLoadsNextLevelHalfASecondLater () {
		ShowMenuAd();
		// Screen (888, 1728) maps to world (1.8125, 4); the close button at z -1 is nearer the
		// camera than the image, so the raycast picks it.
		EngineHost.Touch(888, 1728);
		EngineHost.Run(0.4f);
		Assert.Equal(Player.FirstScene, Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void TapsAreIgnoredWhileMoreGamesShows () {
		// A tap that counted would reach the Menu within 0.1 s, as the first test shows; here a
		// whole second passes in Loading.
		ShowMenuAd().IsMoreGamesShowing = true;
		EngineHost.Touch(540, 600);
		EngineHost.Run(1);
		Assert.Equal(Player.FirstScene, Application.loadedLevelName);
	}

	[Fact]
	public void ASecondReadBuildsNoSecondMenuAd () {
		IntegerAdsManager manager = ShowMenuAd();
		// The WWW log line names each URL fetched, so one line with the image's URL shows that the
		// second read fetched it no more.
		manager.StartCoroutine(manager.LoadXMLData());
		EngineHost.Run(0.1f);
		Assert.Equal(2, EngineHost.Log.Count(l => l.StartsWith("current id info")));
		Assert.Equal(1, EngineHost.Log.Count(l => l.Contains("mpad_portrait.png")));
	}
}

public class MoreGamesTests {
	[Fact]
	public void TheFirstGameNotDownloadedIsOfferedOnTheMoreGamesButtonInMenu () {
		Launch.Prepare();
		// Package names are joined by '#'; with the first listed, the second is offered.
		PlayerPrefs.SetString(IntegerReadXML.DOWNLOADED_GAMES, "com.example.racer");
		Launch.Run(1);
		Assert.Equal("com.example.puzzle", IntegerReadXML.currentPackageMoreGames);
		GameObject button = UnityEngine.Object.FindObjectOfType<SocialButtonEvents>().MoreGamesButton;
		Assert.True(button.activeSelf);
		Assert.NotNull(IntegerReadXML.moreGamesTexture);
		Assert.Same(IntegerReadXML.moreGamesTexture, button.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void NothingIsOfferedWhenEveryGameIsDownloaded () {
		Launch.Prepare();
		PlayerPrefs.SetString(IntegerReadXML.DOWNLOADED_GAMES, "com.example.racer#com.example.puzzle");
		Launch.Run(1);
		Assert.Contains("Error: All games installed ", EngineHost.Log);
		Assert.False(UnityEngine.Object.FindObjectOfType<SocialButtonEvents>().MoreGamesButton.activeSelf);
	}
}

public class PopupAndInterstitialTests {
	const string Shown = "Interstitial shown: ca-app-pub-0000000000000000/1111111111";

	static void TapLeftIconTwice () {
		for (int i = 0; i < 2; i++) {
			// GUI y runs down, so (300, 960) is GUI (300, 960), inside the left icon's rect of x
			// 108 to 486 and y 768 to 1146. The first tap opens the link and closes the popup; the
			// second hits nothing.
			EngineHost.Touch(300, 960);
			EngineHost.Frame();
		}
	}

	[Fact]
	public void TheLevelFailPopupShowsBothIconsAndATapOnTheLeftOneOpensItsLinkAndClosesIt () {
		Launch.Prepare();
		IntegerAdsManager manager = Launch.Run(1);
		Assert.NotNull(manager.LevelFailPopup.LeftIconTexture);
		Assert.NotNull(manager.LevelFailPopup.RightIconTexture);
		Assert.Null(manager.MenuPopup.LeftIconTexture);
		TapLeftIconTwice();
		Assert.Equal(1, Launch.Count("OpenURL market://details?id=com.example.racer"));
	}

	[Fact]
	public void SwitchedOffPopupsAndIconsOpenNothing () {
		Launch.Prepare(main: Launch.Remote("popupst=\"1\"", "popupst=\"0\""));
		Assert.Null(Launch.Run(1).LevelFailPopup.LeftIconTexture);
		TapLeftIconTwice();
		// The popup stays, but its left icon is not drawn, and (300, 960) lies outside the X
		// button, which starts at x 864.
		Launch.Prepare(main: Launch.Remote("popupstLeft=\"1\"", "popupstLeft=\"0\""));
		Launch.Run(1);
		TapLeftIconTwice();
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void TheInterstitialWaitsForLfDelayAndAdDelayTimeAndNeedsCanShowAd () {
		Launch.Prepare();
		IntegerAdsManager manager = Launch.Run(2.4f);
		Assert.Equal(0, Launch.Count(Shown));
		// By 18.4 s two interstitials are loaded: one at start and one requestAt = 15 s after the
		// show set adshowenAt.
		EngineHost.Run(16);
		Assert.Equal(1, Launch.Count(Shown));
		Assert.Equal(2, Launch.Count("Interstitial loaded: ca-app-pub-0000000000000000/1111111111"));
		// A MENU request waits no delay and fails, since less than AdDelayTime = 30 s has passed
		// since the show.
		manager.ShowAd(GameState.MENU);
		Assert.Equal(1, Launch.Count(Shown));
		EngineHost.Run(15);
		manager.CanShowAd = false;
		manager.ShowAd(GameState.MENU);
		Assert.Equal(1, Launch.Count(Shown));
		manager.CanShowAd = true;
		manager.ShowAd(GameState.MENU);
		Assert.Equal(2, Launch.Count(Shown));
	}
}

public class BannerAndPlusButtonTests {
	[Fact]
	public void MenuLoadsTheBannerAndLeavingMenuDestroysIt () {
		Launch.Prepare();
		Launch.Run(1);
		Assert.Equal(1, Launch.Count("Banner loaded: ca-app-pub-0000000000000000/1111111111"));
		EngineHost.Scene("Level", () => new GameObject("Banner").AddComponent<Pixel_Ads_Manager>());
		// LoadLevel only names the scene; the load happens at the end of the next frame.
		Application.LoadLevel("Level");
		EngineHost.Run(0.1f);
		Assert.Equal(1, Launch.Count("Banner destroyed: ca-app-pub-0000000000000000/1111111111"));
		Assert.Equal(1, Launch.Count("Banner loaded: ca-app-pub-0000000000000000/1111111111"));
	}

	[Fact]
	public void ThePlusButtonIsBuiltHiddenAndRefreshesOnResumeOnlyWhenShown () {
		Launch.Prepare();
		Launch.Run();
		Assert.Contains("+1 button created for https://market.android.com/details?id=com.example.game", EngineHost.Log);
		Assert.Contains("+1 button at MiddleRight (2, 2)", EngineHost.Log);
		Assert.Equal("+1 button hidden", EngineHost.Log.Last(l => l.StartsWith("+1")));
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		GPlus.Instance.Show();
		EngineHost.Pause(true);
		// The stub's Refresh logs nothing, so this line comes from the game's own code, and only
		// on the resume after Show.
		Assert.DoesNotContain("+1 buttons refreshed", EngineHost.Log);
		EngineHost.Pause(false);
		Assert.Contains("+1 buttons refreshed", EngineHost.Log);
	}
}

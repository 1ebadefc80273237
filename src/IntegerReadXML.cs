/*
 * Loads a remote XML game config, falling back to a backup URL and then a bundled Resources copy,
 * and reads it into settings for ads, popups, more-games and timing. These settings land on this
 * object, on static fields, and on AdIDs and IntegerAdsManager. LoadXMLData must run first,
 * because every reader uses the static xmlDoc it fills. After parsing, readDataToVariables either
 * shows a full-screen menu ad built from a prefab or loads the next scene, and starts fetching a
 * more-games image. LoadMarketURL and CloseMenuAd handle the ad's two outcomes, and both load the
 * next scene, while SaveAdDetails and GetAdDetails copy AdIDs settings to and from an
 * EditorDetails XML file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using GooglePlayGames;

public class IntegerReadXML : IntegerMoreGames {
	#region General
	/// <summary>
	/// Shared by every reader in this class and filled by LoadXMLData or LoadLocalXML; each attempt
	/// assigns a new document, so it holds whichever source was tried last.
	/// </summary>
	internal static XmlDocument xmlDoc;
	/// <summary>
	/// Set only after the menu ad image downloads, so later showMenuAd calls exit at once.
	/// </summary>
	private bool isMenuAdShown = false;

	[HideInInspector]
	public string 
		CurrentIDInfo,
		CurrentIDPopupInfo,
		CurrentIDLeftPopupInfo,
		CurrentIDRightPopupInfo, 
		MenuAdImageURL;

	[HideInInspector]
	public bool
		IsMenuAdOn,
		IsChartboostOn,
		IsNoAdsButton;

	[HideInInspector]
	public Texture2D 
		MenuAdTexture, 
		MoreGamesPopupTexture;

	[HideInInspector]
	public string MoreGamesPackageName;

	[HideInInspector]
	public bool NeedMoreGames;

	public GameObject[] loadingObj;
	#endregion

	#region Popup Variables
	public AdDetails 
		MenuPopup,  
		LevelFailPopup, 
		LevelCompletePopup;
	#endregion

	#region More Games Variables
	[HideInInspector]
	public string moreGamesImageLocation;
	/// <summary>
	/// Maps package ID to the int from each moregame node's downloadcoins attribute; rebuilt on
	/// every readDataToVariables call.
	/// </summary>
	public static Dictionary<string,int> moreGamesBundleIdsValues;
	/// <summary>
	/// Package chosen by saveMoreGameDetails for the more-games image; reset to empty when that
	/// image fails to download.
	/// </summary>
	public static string currentPackageMoreGames;
	public static Texture2D moreGamesTexture;
	#endregion
	#region Timed Addelay variables
	[HideInInspector]
	public static string levelFailAddDelay;
	[HideInInspector]
	public static string levelCompAddDelay;
	#endregion
	#region Local Variables
	[HideInInspector]
	public string AdmobXmlData = string.Empty;
	[HideInInspector]
	public string AppodealData = string.Empty;
	[HideInInspector]
	public bool CanShowAd = true;

	[HideInInspector]
	public string PublisherName = "Sample+Studio";

	[HideInInspector]
	public string PromoCode = "PROMO2015";

	public const string DOWNLOADED_GAMES = "DownloadedGames";

	/// <summary>
	/// Taken from this game's mpadlinkto attribute; when non-empty, LoadMarketURL opens it instead
	/// of the shared mpad link.
	/// </summary>
	private string mpadLinkToNew = string.Empty;
	#endregion

	void Awake () {
	}

	/// <summary>
	/// Sources are tried in order: main URL, backup URL, then the bundled Resources file; a
	/// download that fails or is not XML falls to the next. When offline, both downloads are
	/// skipped. readDataToVariables runs on every path.
	/// </summary>
	public IEnumerator LoadXMLData()
	{
		// Suspends once before any work, so the caller's StartCoroutine returns before the
		// download starts.
		yield return new WaitForSeconds(0);
		if (IsInternetAvailable ()) {
			WWW xmlWWW = new WWW(AdIDs.XML_Url);
			yield return xmlWWW;	
			bool loaded = false;
			// A transport error skips parsing and a parse failure is swallowed; either leaves
			// loaded false, which sends control to the backup URL.
			if(xmlWWW.error==null)
			{
				xmlDoc = new XmlDocument();
				// A null resolver stops LoadXml from fetching external DTDs or entities referenced
				// by the downloaded text.
				xmlDoc.XmlResolver = null;
				try
				{
					xmlDoc.LoadXml(xmlWWW.text);
					loaded = true;
				}
				catch (XmlException)
				{
				}
			}
			if(!loaded)
			{
				xmlWWW = new WWW(AdIDs.Backup_XML_Url);
				yield return xmlWWW;	
				if(xmlWWW.error==null)
				{
					xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.LoadXml(xmlWWW.text);
						loaded = true;
					}
					catch (XmlException)
					{
					}
				}
				if(!loaded)
				{
					LoadLocalXML();
				}
			}
		} else {
			LoadLocalXML();
		}

		readDataToVariables();
	}

	/// <summary>
	/// Most values come from the node named "g" plus AdIDs.Xml_ID (Xml_ID 7 selects gameconfigs/g7)
	/// and the rest from shared gameconfigs children. Nodes read through [0] must exist, while
	/// Promo, AdDelay, exithtml and adtoaddelay are optional. It ends by choosing between the menu
	/// ad and the next scene and by starting the more-games image fetch.
	/// </summary>
	void readDataToVariables()
	{
		CurrentIDInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("st").Value;	
		CurrentIDPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupst").Value;
		CurrentIDLeftPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstLeft").Value;
		CurrentIDRightPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstRight").Value;
		PublisherName = xmlDoc.SelectNodes("gameconfigs/publisher")[0].Attributes.GetNamedItem("name").Value;


		MoreGamesPackageName = xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("url").Value;
		NeedMoreGames = bool.Parse(xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("need").Value);

		moreGamesImageLocation = xmlDoc.SelectNodes("gameconfigs/moregamepngs")[0].Attributes.GetNamedItem("FolderLocation").Value;

		XmlNodeList moreGamesBundlesList = xmlDoc.SelectNodes("gameconfigs/moregame");
		moreGamesBundleIdsValues = new Dictionary<string, int>();
		foreach(XmlNode moreGameNode in moreGamesBundlesList)
		{
			// A packageID repeated across moregame nodes makes Dictionary.Add throw, and
			// downloadcoins must parse as an int.
			string packageID = moreGameNode.Attributes.GetNamedItem("packageID").Value;
			int downloadCoins = int.Parse(moreGameNode.Attributes.GetNamedItem("downloadcoins").Value);
			moreGamesBundleIdsValues.Add(packageID, downloadCoins);
		}
		levelCompAddDelay = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("lcDelay").Value;
		levelFailAddDelay = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("lfDelay").Value;
		// Without a Promo node, PromoCode keeps its field default.
		if(xmlDoc.SelectNodes("gameconfigs/Promo").Count > 0)
		{
			PromoCode = xmlDoc.SelectNodes("gameconfigs/Promo")[0].Attributes.GetNamedItem("code").Value;
		}

		Debug.Log("current id info : "+CurrentIDInfo + " :: "+PromoCode);
		// The st attribute is underscore-separated: field 0 equal to "1" turns the menu ad on,
		// fields 1 and 2 go to AppodealData and AdmobXmlData, and field 3 equal to "1" turns the
		// no-ads button on. For example, "1_a_b_0" sets IsMenuAdOn, AppodealData "a" and
		// AdmobXmlData "b", and leaves IsNoAdsButton unchanged.
		string[] psplit = CurrentIDInfo.Split('_');

		if(psplit[0] == "1"){
			IsMenuAdOn = true;
		}
		AppodealData = psplit[1];
		AdmobXmlData = psplit[2];
		if(psplit[3] == "1"){
			IsNoAdsButton = true;
		}

		// Portrait games read the mg1 node and landscape games read mg2.
		if(AdIDs.IsPortraitGame)
		{
			MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}
		else
		{
			MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}

		// A game-specific exithtml longer than two characters replaces the exit URL read from mg1
		// or mg2; a shorter or missing value keeps it.
		try
		{
			if(xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("exithtml") != null)
			{
				string exitURLString = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("exithtml").Value;
				if(exitURLString != null && exitURLString.Length > 2)
				{
					ExitPageURL = exitURLString;
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("DevU5 error no exithtml found in xml.."+e.Message);
		}
		// AdDelay seconds sets the global delay, which this game's adtoaddelay, when present and
		// non-empty, then overrides.
		if(xmlDoc.SelectNodes("gameconfigs/AdDelay").Count > 0)
		{
			string secondsString = xmlDoc.SelectNodes("gameconfigs/AdDelay")[0].Attributes.GetNamedItem("seconds").Value;
			AdIDs.AdDelayTime = int.Parse(secondsString);
		}
		// These two values are replaced by the recalculation after adtoaddelay is read.
		IntegerAdsManager.requestAt = AdIDs.AdDelayTime - 15;
		IntegerAdsManager.adshowenAt = -AdIDs.AdDelayTime;
		try
		{
			if(xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("adtoaddelay") != null)
			{
				string g_adDelayString = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("adtoaddelay").Value;
				if(g_adDelayString != null && g_adDelayString.Length > 0)
				{
					AdIDs.AdDelayTime = int.Parse(g_adDelayString);
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("DevU5 error no adtoaddelay found in xml.."+e.Message);
		}

		// requestAt is set 15 seconds before the delay and adshowenAt to the negated delay, so 60
		// gives 45 and -60. A delay under 15, such as 10, would give a negative requestAt, so 1
		// and -1 are used instead.
		if(AdIDs.AdDelayTime < 15)
		{
			IntegerAdsManager.requestAt = 1;
			IntegerAdsManager.adshowenAt = -1;
		}
		else
		{
			IntegerAdsManager.requestAt = AdIDs.AdDelayTime - 15;
			IntegerAdsManager.adshowenAt = -AdIDs.AdDelayTime;
		}
		Debug.Log("Dev requestAt="+IntegerAdsManager.requestAt);
		ReadPopupData();
		// The key is written just below, so the first run on a device starts neither the menu ad
		// nor the scene load here. From then on, the menu ad is tried when it is enabled and the
		// device is online; otherwise the next scene loads after NextLevelLoadTime.
		if(PlayerPrefs.HasKey("firstsessionCount"))
		{
			if(IsMenuAdOn && IsInternetAvailable())
			{
				StartCoroutine(showMenuAd());
			}
			else
			{
				StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
			}
		}
		GPlus.Instance.Create();
		PlayerPrefs.SetInt("firstsessionCount", 1);
		StartCoroutine(saveMoreGameDetails());
	}
	/// <summary>
	/// Builds fresh AdDetails for the menu, level-complete and level-fail popups from the matching
	/// gameconfigs nodes; their textures stay null until the save*Textures coroutines fetch them.
	/// </summary>
	public void ReadPopupData()
	{
		MenuPopup = new AdDetails();
		LevelCompletePopup = new AdDetails();
		LevelFailPopup = new AdDetails();

		MenuPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		MenuPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		MenuPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		MenuPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;


		LevelCompletePopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelCompletePopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		LevelCompletePopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelCompletePopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;

		LevelFailPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelFailPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		LevelFailPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelFailPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
	}

	/// <summary>
	/// Downloads the left icon, then the right one; a failed download leaves that texture unchanged
	/// and the other is still tried. The level-complete and level-fail versions below work the same
	/// way.
	/// </summary>
	public IEnumerator saveMenuTextures()
	{
		WWW www = new WWW(MenuPopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			MenuPopup.LeftIconTexture = www.texture;
		}
		
		www = new WWW(MenuPopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			MenuPopup.RightIconTexture = www.texture;
		}
	}
	public IEnumerator saveLevelCompleteTextures()
	{
		WWW www = new WWW(LevelCompletePopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelCompletePopup.LeftIconTexture = www.texture;
		}
		
		www = new WWW(LevelCompletePopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelCompletePopup.RightIconTexture = www.texture;
		}
	}
	public IEnumerator saveLevelFailTextures()
	{
		WWW www = new WWW(LevelFailPopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelFailPopup.LeftIconTexture = www.texture;
		}
		
		www = new WWW(LevelFailPopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelFailPopup.RightIconTexture = www.texture;
		}
	}

	/// <summary>
	/// Picks the first more-games package not yet recorded as downloaded and fetches its image.
	/// DOWNLOADED_GAMES holds package IDs joined by '#'. The image URL is the folder location plus
	/// the text after the package's last dot plus ".jpg", so package "com.studio.racer" with folder
	/// "imgs/" gives "imgs/racer.jpg".
	/// </summary>
	public IEnumerator saveMoreGameDetails()
	{
		string imageUrl = string.Empty;
		List<string> downloadedGamesList = new List<string>();
		if(PlayerPrefs.HasKey(DOWNLOADED_GAMES))
		{
			string[] downloadedGamesArray = PlayerPrefs.GetString(DOWNLOADED_GAMES).Split('#');
			for(int i = 0; i < downloadedGamesArray.Length; i++)
			{
				downloadedGamesList.Add(downloadedGamesArray[i]);
			}
		}

		foreach(string packageIdForMoreGames in moreGamesBundleIdsValues.Keys)
		{
			if(!downloadedGamesList.Contains(packageIdForMoreGames))
			{
				imageUrl = moreGamesImageLocation + packageIdForMoreGames.Substring(packageIdForMoreGames.LastIndexOf('.')+1);
				imageUrl += ".jpg";
				currentPackageMoreGames = packageIdForMoreGames;
				break;
			}
		}
		// An empty URL means no configured package is left unrecorded, including when there are
		// none, so nothing is fetched.
		if(string.IsNullOrEmpty(imageUrl))
		{
			Debug.LogError("All games installed ");
			yield break;
		}
		WWW www = new WWW(imageUrl);
		yield return www;
		if(www.error==null)
		{
			moreGamesTexture = www.texture;
			// The button is told only when a SocialButtonEvents instance exists; otherwise the
			// texture just waits in the static field.
			if(SocialButtonEvents.Instance != null)
			{
				SocialButtonEvents.Instance.SetMoreGamesButton();
			}
		}
		else
		{
			Debug.LogError("Download failed :: "+www.error);
			currentPackageMoreGames = string.Empty;
		}
	}

	/// <summary>
	/// Shows every loading object, waits waitTime seconds, then loads the scene named by
	/// AdIDs.NextLevel.
	/// </summary>
	public IEnumerator LoadNextLevel(float waitTime)
	{
		for(int i=0;i<loadingObj.Length;i++)
		{
			loadingObj[i].SetActive(true);
		}
		yield return new WaitForSeconds(waitTime);
		PlayerPrefs.GetString(MyGameprefs.Is_GameNew, "true");
		print("Dev this is Menu");
		Application.LoadLevel(AdIDs.NextLevel);
	}
	/// <summary>
	/// Chooses img1 or img2 from the shared mpad node by orientation. This game's mpad attribute,
	/// if longer than two characters, overrides that choice and also supplies mpadlinkto. Then the
	/// image is downloaded: success builds the on-screen ad and hides the loading objects, while
	/// failure goes on to load the next scene.
	/// </summary>
	IEnumerator showMenuAd()
	{
		if(isMenuAdShown)
		{
			yield break;
		}
		if(AdIDs.IsPortraitGame)
		{
			MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img1").Value;
		}
		else
		{
			MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img2").Value;
		}
		try
		{
			if(xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpad") != null)
			{
				string mpadNew = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpad").Value;
				if(mpadNew != null && mpadNew.Length > 2)
				{
					MenuAdImageURL = mpadNew;
					mpadLinkToNew = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpadlinkto").Value;
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("DevU5 error no mpad specific to game found in xml.."+e.Message);
		}
		WWW www = new WWW(MenuAdImageURL);
		yield return www;
		if(www.error==null)
		{
			MenuAdTexture = www.texture;
			isMenuAdShown = true;
			createObj();
			for(int i=0;i<loadingObj.Length;i++)
			{
				loadingObj[i].SetActive(false);
			}
		}
		else
		{
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
		}
	}

	/// <summary>
	/// Opens the game-specific link when showMenuAd stored one, otherwise the shared mpad linkto,
	/// while the next scene starts loading with no wait.
	/// </summary>
	public void LoadMarketURL()
	{
		string marketURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("linkto").Value;
		if(mpadLinkToNew != string.Empty)
		{
			marketURL = mpadLinkToNew;
		}
		StartCoroutine(LoadNextLevel(0f));
		Application.OpenURL(marketURL);
	}

	public void CloseMenuAd()
	{
		StartCoroutine(LoadNextLevel(0.5f));
	}

	/// <summary>
	/// Builds the menu ad from the MenuAd prefab unless a MenuAdButtonHandler already exists. The
	/// first child renderer is scaled to fill the orthographic camera view: its height is twice
	/// orthographicSize and its width is aspect times height, so size 5 and aspect 1.5 give 15 by
	/// 10. The second renderer's x is set to half the width minus its own x scale. This relies on
	/// the prefab's child renderer order.
	/// </summary>
	void createObj()
	{
		if(FindObjectOfType<MenuAdButtonHandler>())
		{
			return;
		}
		GameObject go = Instantiate(Resources.Load("Prefabs/MenuAd")) as GameObject;
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		float Yheight = Camera.main.orthographicSize*2;
		float Xwidth = Camera.main.aspect*Yheight;
		renderers[0].transform.localScale = new Vector3(Xwidth,Yheight,1);
		renderers[0].material.mainTexture = MenuAdTexture;
		renderers[1].transform.position = new Vector3(Xwidth/2-renderers[1].transform.localScale.x,renderers[1].transform.position.y,renderers[1].transform.position.z);
	}

	void LoadLocalXML()
	{
		try
		{
			xmlDoc = new XmlDocument();
			
			// Resources.Load takes names without an extension, so "config.xml" becomes "config".
			if(AdIDs.Resources_XML_FileName.EndsWith(".xml"))
			{
				AdIDs.Resources_XML_FileName = AdIDs.Resources_XML_FileName.Substring(0, AdIDs.Resources_XML_FileName.Length - 4);
			}
			TextAsset textAsset = (TextAsset) Resources.Load(AdIDs.Resources_XML_FileName);
			xmlDoc.LoadXml(textAsset.text);
		}
		catch (XmlException)
		{
		}
		catch (Exception)
		{
			Debug.Log ("Exception ");
		}
	}
	
	
	/// <summary>
	/// Writes the current AdIDs values into every matching element of Resources/EditorDetails.xml
	/// under Application.dataPath and saves the file. Elements missing from the file are skipped.
	/// It uses a filesystem path, so that file must exist on disk.
	/// </summary>
	public static void SaveAdDetails()
	{
		string assetsPath = Application.dataPath+"/Resources/EditorDetails.xml";
		XmlDocument editorDocument = new XmlDocument();
		editorDocument.Load(assetsPath);

		XmlNodeList nodes=editorDocument.SelectNodes("//adsetup/AdmobID");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText= AdIDs.Admob_ID;
		}
		nodes=editorDocument.SelectNodes("//adsetup/AppodealKey");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText= AdIDs.AppodealKey;
		}
		nodes=editorDocument.SelectNodes("//adsetup/XmlUrl");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.XML_Url;
		}
		nodes=editorDocument.SelectNodes("//adsetup/BackUpXmlUrl");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.Backup_XML_Url;
		}
		nodes=editorDocument.SelectNodes("//adsetup/LocalXmlFileName");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.Resources_XML_FileName;
		}
		nodes=editorDocument.SelectNodes("//adsetup/XmlID");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.Xml_ID.ToString();
		}
		nodes=editorDocument.SelectNodes("//adsetup/IsPortraitGame");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.IsPortraitGame.ToString();
		}
		nodes=editorDocument.SelectNodes("//adsetup/NextLevel");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.NextLevel;
		}
		nodes=editorDocument.SelectNodes("//adsetup/LevelLoadTime");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.NextLevelLoadTime.ToString();
		}
		nodes=editorDocument.SelectNodes("//adsetup/AdDelayTime");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.AdDelayTime.ToString();
		}
		nodes=editorDocument.SelectNodes("//adsetup/ClientID");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.ClientID;
		}
		nodes=editorDocument.SelectNodes("//adsetup/LeaderBoardID");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.LeaderBoardID;
		}
		nodes=editorDocument.SelectNodes("//adsetup/MarketLink");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.GameUrl;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GameName");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.GameName;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GameCaption");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.GameCaption;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GameIconURL");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.IconURL;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GameDescription");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.Description;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GamePackageName");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.GamePackageName;
		}
		nodes=editorDocument.SelectNodes("//adsetup/GoogleIABKey");
		foreach(XmlNode xn in nodes)
		{
			xn.InnerText = AdIDs.GoogleIABKey;
		}
		editorDocument.Save(assetsPath);
	}

	/// <summary>
	/// Reads the same settings back from the EditorDetails Resources asset into AdIDs. Each element
	/// must exist, and XmlID, IsPortraitGame and LevelLoadTime must parse. AdDelayTime is written
	/// by SaveAdDetails but not read here.
	/// </summary>
	public static void GetAdDetails()
	{
		XmlDocument editorDocument = new XmlDocument();
		TextAsset textAsset = (TextAsset)Resources.Load("EditorDetails");
		editorDocument.LoadXml (textAsset.text);

		AdIDs.Admob_ID = editorDocument.SelectNodes("adsetup/AdmobID")[0].InnerText;
		AdIDs.AppodealKey = editorDocument.SelectNodes("adsetup/AppodealKey")[0].InnerText;
		AdIDs.XML_Url = editorDocument.SelectNodes("adsetup/XmlUrl")[0].InnerText;
		AdIDs.Backup_XML_Url = editorDocument.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
		AdIDs.Resources_XML_FileName = editorDocument.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
		AdIDs.Xml_ID = int.Parse(editorDocument.SelectNodes("adsetup/XmlID")[0].InnerText);
		AdIDs.IsPortraitGame = bool.Parse(editorDocument.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
		AdIDs.NextLevel = editorDocument.SelectNodes("adsetup/NextLevel")[0].InnerText;
		AdIDs.NextLevelLoadTime = float.Parse(editorDocument.SelectNodes("adsetup/LevelLoadTime")[0].InnerText);
		
		AdIDs.ClientID = editorDocument.SelectNodes("adsetup/ClientID")[0].InnerText;
		AdIDs.LeaderBoardID = editorDocument.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;
		AdIDs.GameUrl = editorDocument.SelectNodes("adsetup/MarketLink")[0].InnerText;
		AdIDs.GameName = editorDocument.SelectNodes("adsetup/GameName")[0].InnerText;
		AdIDs.GameCaption = editorDocument.SelectNodes("adsetup/GameCaption")[0].InnerText;
		AdIDs.IconURL = editorDocument.SelectNodes("adsetup/GameIconURL")[0].InnerText;
		AdIDs.Description = editorDocument.SelectNodes("adsetup/GameDescription")[0].InnerText;
		AdIDs.GamePackageName = editorDocument.SelectNodes("adsetup/GamePackageName")[0].InnerText;
		AdIDs.GoogleIABKey = editorDocument.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
	}


	/// <summary>
	/// Returns true for carrier data or local network reachability; this reports only the
	/// reachability type, not whether a request will succeed.
	/// </summary>
	public static bool IsInternetAvailable()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			return true;
		}
		return false;
	}


}

/// <summary>
/// Holds one popup's click-through links and icon image URLs from the XML, plus icon textures
/// filled by the save*Textures coroutines.
/// </summary>
public class AdDetails
{
	public string
		LeftIconURL,
		RightIconURL,
		LeftIconTextureURL,
		RightIconTextureURL;
	public Texture2D 
		LeftIconTexture,
		RightIconTexture;
}

// The start: plays Unity's part for the scripts in src/ and no more. It builds the first scene and
// the Menu scene, registers the menu ad prefab, runs some seconds of game time and prints the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Player {
	public const string FirstScene = "Loading";

	public static void Setup (string dataPath, string prefsFile) {
		EngineHost.Reset(dataPath, prefsFile);
		EngineHost.Prefab("Prefabs/MenuAd", MenuAdPrefab());
		EngineHost.Scene(FirstScene, BuildFirstScene);
		EngineHost.Scene("Menu", BuildMenu);
	}

	static void AddCamera () {
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static void BuildFirstScene () {
		AddCamera();
		GameObject loading = new GameObject("Loading");
		GameObject manager = new GameObject("AdsManager");
		manager.AddComponent<IntegerAdsManager>().loadingObj = new[] { loading };
		manager.AddComponent<GPlus>();
		manager.AddComponent<BannerAdsManager>();
	}

	static void BuildMenu () {
		AddCamera();
		new GameObject("Banner").AddComponent<Pixel_Ads_Manager>();
		GameObject moreGames = new GameObject("MoreGamesButton");
		moreGames.AddComponent<Renderer>();
		moreGames.SetActive(false);
		new GameObject("SocialButtons").AddComponent<SocialButtonEvents>().MoreGamesButton = moreGames;
		new GameObject("LevelFail").AddComponent<addTestScript>();
		GameObject title = new GameObject("Title");
		title.AddComponent<GUIText>().text = "Menu";
		title.AddComponent<TextUPtween>().Is_Pos1 = true;
	}

	// [0] is the full-screen image and [1] the close button, nearer the camera.
	static GameObject MenuAdPrefab () {
		GameObject root = new GameObject("MenuAd");
		MenuAdButtonHandler handler = root.AddComponent<MenuAdButtonHandler>();
		handler.MenuAd = AddPart(root, "MenuAd", new Vector3(0, 0, 0));
		handler.CloseButton = AddPart(root, "CloseButton", new Vector3(0, 4, -1));
		return root;
	}

	static GameObject AddPart (GameObject root, string name, Vector3 localPosition) {
		GameObject part = new GameObject(name);
		part.transform.SetParent(root.transform);
		part.transform.localPosition = localPosition;
		part.AddComponent<Renderer>();
		part.AddComponent<Collider>();
		return part;
	}

	// Options: --offline, --seconds N, --prefs FILE, and --touch T X Y (a touch at game time T on
	// screen point X Y, repeatable). Run from the repository's root: src/ is Application.dataPath.
	public static int Main (string[] args) {
		bool offline = false;
		float seconds = 10;
		string prefs = "playerprefs.txt";
		List<float[]> touches = new List<float[]>();
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--offline") offline = true;
			else if (args[i] == "--seconds") seconds = Number(args[++i]);
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--touch") touches.Add(new[] { Number(args[++i]), Number(args[++i]), Number(args[++i]) });
			else {
				Console.Error.WriteLine("usage: [--offline] [--seconds N] [--prefs FILE] [--touch T X Y]...");
				return 2;
			}
		}
		Setup(Path.GetFullPath("src"), Path.GetFullPath(prefs));
		if (offline) Application.internetReachability = NetworkReachability.NotReachable;
		EngineHost.LoadScene(FirstScene);
		while (Time.time < seconds) {
			foreach (float[] touch in touches) {
				if (Math.Abs(touch[0] - Time.time - EngineHost.step) < EngineHost.step / 2) EngineHost.Touch(touch[1], touch[2]);
			}
			EngineHost.Frame();
		}
		Console.WriteLine("Scene after " + seconds + " s: " + Application.loadedLevelName);
		return 0;
	}

	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}

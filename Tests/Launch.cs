using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as Player does, on a copy of the shipped settings whose URLs name files, so no
/// server is needed: XmlUrl is main.xml and BackUpXmlUrl backup.xml beside the copy, written only
/// when a test gives them, and the images are the shipped placeholders.
/// </summary>
static class Launch {
	public static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
	const string Served = "http://127.0.0.1:8000/";
	public static readonly string Shipped = File.ReadAllText(Repo + "/src/Resources/allcomman.xml").Replace(Served, "file://" + Repo + "/");
	public static string Folder;

	public static string Remote (string from, string to) { return Shipped.Replace(from, to); }

	public static void Prepare (string main = null, string backup = null, Func<string, string> settings = null) {
		Folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Folder + "/Resources");
		File.WriteAllText(Folder + "/Resources/allcomman.xml", Shipped);
		string editor = File.ReadAllText(Repo + "/src/Resources/EditorDetails.xml")
			.Replace("<XmlUrl>" + Served + "src/Resources/allcomman.xml", "<XmlUrl>file://" + Folder + "/main.xml")
			.Replace("<BackUpXmlUrl>" + Served + "src/Resources/allcomman.xml", "<BackUpXmlUrl>file://" + Folder + "/backup.xml");
		File.WriteAllText(Folder + "/Resources/EditorDetails.xml", settings == null ? editor : settings(editor));
		if (main != null) File.WriteAllText(Folder + "/main.xml", main);
		if (backup != null) File.WriteAllText(Folder + "/backup.xml", backup);
		Player.Setup(Folder, Folder + "/prefs.txt");
		IntegerReadXML.moreGamesTexture = null;
	}

	public static void LaterLaunch () { PlayerPrefs.SetInt("firstsessionCount", 1); }

	public static IntegerAdsManager Run (float seconds = 0.2f) {
		EngineHost.LoadScene(Player.FirstScene);
		EngineHost.Run(seconds);
		return IntegerAdsManager.Instance;
	}

	public static int Count (string line) { return EngineHost.Log.Count(l => l == line); }
}

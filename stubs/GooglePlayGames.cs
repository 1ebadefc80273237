// Stand-in for the Google Play Games plug-in: the scripts only name its namespace.
namespace GooglePlayGames {
	class PlayGamesPlatform { }
}

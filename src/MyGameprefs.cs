
/// <summary>
/// PlayerPrefs keys shared by the game's scripts.
/// </summary>
public class MyGameprefs {
	public const string Is_GameNew = "Is_GameNew";
}

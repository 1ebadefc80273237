
/// <summary>
/// The places a popup or an interstitial can be asked for; each has its popup in the settings.
/// </summary>
public enum GameState {
	MENU,
	LEVEL_COMPLETE,
	LEVEL_FAIL
}

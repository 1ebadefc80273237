using UnityEngine;

/// <summary>
/// Holds the more-games and exit page links that IntegerReadXML fills from the settings, and
/// whether either page is open over the game.
/// </summary>
public class IntegerMoreGames : MonoBehaviour {
	[HideInInspector]
	public string
		MoreGamesURL,
		ExitPageURL;

	[HideInInspector]
	public bool
		IsMoreGamesShowing,
		IsExitShowing;
}

using UnityEngine;

/// <summary>
/// Puts the more-games offer that IntegerReadXML downloaded on the more-games button.
/// </summary>
public class SocialButtonEvents : MonoBehaviour {
	public static SocialButtonEvents Instance;
	public GameObject MoreGamesButton;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// The download may have finished in an earlier scene.
		if(IntegerReadXML.moreGamesTexture != null)
		{
			SetMoreGamesButton();
		}
	}

	public void SetMoreGamesButton () {
		MoreGamesButton.GetComponent<Renderer>().material.mainTexture = IntegerReadXML.moreGamesTexture;
		MoreGamesButton.SetActive(true);
	}
}

using UnityEngine;

public class addTestScript : MonoBehaviour
{
  void Start()
  {
    // The popup is requested first, then the regular ad.
    IntegerAdsManager.Instance.ShowPopupAd(GameState.LEVEL_FAIL);
    IntegerAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
  }

  // Update is called once per frame
  void Update()
  {

  }
}

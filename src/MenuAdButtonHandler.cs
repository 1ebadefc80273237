/*
 * Turns taps on the menu ad into actions through IntegerAdsManager: hitting the ad opens the
 * market link and hitting the close button closes the ad.
 */
using UnityEngine;

public class MenuAdButtonHandler : MonoBehaviour {

	public Camera MainCamera;
	public GameObject MenuAd;
	public GameObject CloseButton;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 touchPosition;

	void Start () {
		if(!MainCamera)
		{
			MainCamera = Camera.main;
		}
	}
	
	/// <summary>
	/// Ignored while the more-games or exit screens show; the handler deactivates itself before
	/// acting, so one tap triggers one action.
	/// </summary>
	void Update () {
		if(IntegerAdsManager.Instance.IsMoreGamesShowing || IntegerAdsManager.Instance.IsExitShowing)
		{
			return;
		}
		if(Input.touchCount <= 0 )
		{
			return;
		}
		touchPosition = Input.GetTouch (0).position;
		ray = MainCamera.ScreenPointToRay (touchPosition);
		if(Physics.Raycast(ray,out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(hit.collider.gameObject == MenuAd)
				{
					this.gameObject.SetActive(false);
					IntegerAdsManager.Instance.LoadMarketURL();
				}
				else if(hit.collider.gameObject == CloseButton)
				{
					this.gameObject.SetActive(false);
					IntegerAdsManager.Instance.CloseMenuAd();
				}
			}
		}
	}
}

/*
 * Gives two ways out: ForceClose sets GameManagerMenu.forceCloseAfterAd and shows a Chartboost
 * interstitial at the Quit location, and ForceCloseWithoutAds calls Application.Quit at once.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour {
	
	public static ExitManager instance;

	public GameObject optionalForceClose;

	void Awake () {
		instance = this;
	}

	public void ShowOptionalForceClose() {
		optionalForceClose.SetActive (true);
	}

	public void ForceClose() {
		GameManagerMenu.forceCloseAfterAd = true;

		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Quit);
	}

	public void ForceCloseWithoutAds() {
		Application.Quit();
	}
}

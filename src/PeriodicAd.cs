/*
 * Shows an interstitial ad through GameManager every updateOffset seconds, 600 by default. It
 * removes its own object on wake when there is no GameManager or when the version is premium or
 * ads are disabled.
 */
using UnityEngine;

public class PeriodicAd : MonoBehaviour {

    float nextStateUpdateTime = 0f;
    public float updateOffset = 600; //10 minutes

	void Awake(){

		if(GameManager.instance == null || GameManager.instance.thisVersionIsPremium || GameManager.instance.disableAds){
			// Destroy takes effect later, so the rest of Awake still runs.
			Destroy(this.gameObject);
		}

        nextStateUpdateTime = Time.time + updateOffset;
	}
	
	void FixedUpdate () {
        // The time is re-armed after each show, so ads are spaced updateOffset seconds apart
        // starting from when Awake ran.
        if (Time.time > nextStateUpdateTime) {

			if(GameManager.instance != null){
				GameManager.instance.ShowInterstitialPeriodicAd();
            }	

            nextStateUpdateTime = Time.time + updateOffset;	
		}
	}
}

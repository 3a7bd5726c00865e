/*
 * Turns particlesParent on or off to match GameManager.allowEffectParticles. It applies the
 * setting at Start and then polls it about once a second, acting only when the value has changed.
 */
using UnityEngine;

public class ParticleQualityController : MonoBehaviour {

	bool cachedAllowEffectParticles;

	public GameObject particlesParent;

	float updateFrequency = 1f;
    float lastTime = -1;

	void Start()
	{
		cachedAllowEffectParticles = GameManager.allowEffectParticles;
		UpdateParticles();
	}

	void Update(){
		// With updateFrequency at 1, the check runs at most once per second; a value of 0 would
		// make the interval infinite.
		if (Time.time > lastTime + 1f/updateFrequency)
        {
			if(cachedAllowEffectParticles != GameManager.allowEffectParticles){
				cachedAllowEffectParticles = GameManager.allowEffectParticles;
				UpdateParticles();
			}

			lastTime = Time.time;
		}
	}
	
	void UpdateParticles(){
		// A missing particlesParent is skipped silently, while the cached flag still follows the
		// setting.
		if(particlesParent != null){
			if(cachedAllowEffectParticles){
				particlesParent.SetActive(true);
			}else{
				particlesParent.SetActive(false);
			}
		}
	}
	
}

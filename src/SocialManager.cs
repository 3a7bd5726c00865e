/*
 * Loads the voice chat prefab through LoadResource on the first LoadVoicePrefab call, using
 * voicePrefabLoaded to skip later calls.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour {

	public static SocialManager instance;
	
	public bool voicePrefabLoaded = false;
	
	void Awake() {
		instance = this;
	}
	
	public void LoadVoicePrefab() {
	
		//Load the voice chat prefab
		if(!voicePrefabLoaded) {
			voicePrefabLoaded = true;

			GameObject voiceChatObject = LoadResource.Load<GameObject>("VoiceChatPrefab");
		}
	}
}

/*
 * Passes each message to the assigned MiniEventTextLines through a static instance set on Awake.
 */
using UnityEngine;

public class GlobalUIManager : MonoBehaviour {
	
	public static GlobalUIManager instance;

	public MiniEventTextLines globalUIMessageTextLines;

	void Awake () {
		instance = this;
	}

	public void AddGlobalUIMessage(string passedMessage) {
		globalUIMessageTextLines.AddMessage (passedMessage);
	}
}

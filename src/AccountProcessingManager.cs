/*
 * Keeps a static reference to itself, set on Awake, so other code can change the processing label
 * text.
 */
using UnityEngine;

public class AccountProcessingManager : MonoBehaviour {

	public static AccountProcessingManager instance;

	public UIToggle processingUIToggle;

	public UILabel processingLabel;
	public GameObject processingParent;

	void Awake () { instance = this; }
	void OnEnable() {}

	public void UpdateProcessingLabel(string passedLabel) {
		processingLabel.text = passedLabel;
	}

}

using UnityEngine;

public class AccountProcessingManager : MonoBehaviour {

	public static AccountProcessingManager instance;

	public UIToggle processingUIToggle;

	public UILabel processingLabel;
	public GameObject processingParent;

	void Awake () { instance = this; }
	void OnEnable() {}

	public void UpdateProcessingLabel(string passedLabel) {
		// The label is only written while its object is active, so text sent while it is hidden is
		// dropped.
		if(processingLabel.gameObject.activeSelf) {
			processingLabel.text = passedLabel;
		}
	}

}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for keyed button lists. It places buttons in dictionary order and tracks a single selected
/// button; an ID of 0 means nothing is selected.
/// </summary>
public class ListBase : MonoBehaviour {

	public GameObject buttonPrefab;
	public GameObject targetParent;

	/// <summary>
	/// Spacing values are not serialized, so subclasses set them in code (ItemsOwnedList uses 40
	/// and 5).
	/// </summary>
	[System.NonSerialized]
	public float yPositionSpacer = 2f;
	[System.NonSerialized]
	public float yPositionHeightOffset = 28f;

	[System.NonSerialized]
	public float xPositionSpacer = 2f;
	[System.NonSerialized]
	public float xPositionWidthOffset = 28f;

	[System.NonSerialized]
	public int buttonsPerLine = 1;

	private long currentSelectedButtonID = 0;
	private float yPos, xPos;

	public Dictionary<long, GameObject> listButtons = new Dictionary<long, GameObject>();

	public void SetSelectedButton(long passedNewID) {

		// first, set the button as unselected
		if (currentSelectedButtonID != 0 && listButtons.ContainsKey (currentSelectedButtonID)) {
			if (listButtons [currentSelectedButtonID].GetComponent<ButtonProperties> ().highlight != null) {
				listButtons [currentSelectedButtonID].GetComponent<ButtonProperties> ().highlight.enabled = false;
			} else {
				// if we are using the button, and no highlight, then we need to update the normal/highlight color
				listButtons [currentSelectedButtonID].GetComponent<ButtonProperties> ().button.defaultColor = listButtons [currentSelectedButtonID].GetComponent<ButtonProperties> ().normalColor;
			}
		}

		// next, set the new button as selected, making sure the button exists
		if (passedNewID != 0 && listButtons.ContainsKey (passedNewID)) {
			if (listButtons [passedNewID].GetComponent<ButtonProperties> ().highlight != null) {
				listButtons [passedNewID].GetComponent<ButtonProperties> ().highlight.enabled = true;
			} else {
				// if we are using the button, and no highlight, then we need to update the normal/highlight color
				listButtons [passedNewID].GetComponent<ButtonProperties> ().button.defaultColor = listButtons [passedNewID].GetComponent<ButtonProperties> ().highlightColor;
			}
		}

		// This is stored even when the ID has no button, so a later call still tries to unselect
		// it.
		currentSelectedButtonID = passedNewID;
	}

	// this is a local method to update the list, mainly used for updating from the item list to get a total
	public void UpdateListButtons() {
		ReAlignList ();
	}

	// clears the list of buttons
	public void ClearList() {
		if (listButtons.Count > 0) {
			foreach (KeyValuePair<long, GameObject> itemOnList in listButtons) {
				Destroy (itemOnList.Value);
			}
			listButtons.Clear ();
		}
	}

	// sorts the button order
	// align start from the top
	// y is vertical
	// x is horizontal

	public void ReAlignList() {
		// Example with buttonsPerLine 3, width 28 and spacer 2: x runs 0, 30, 60, then wraps to
		// the next row at y -30.
		if (listButtons.Count > 0) {

			int count = 0;
			yPos = 0;
			xPos = 0;

			foreach (KeyValuePair<long, GameObject> kvp in listButtons) {
				kvp.Value.transform.localPosition = new Vector3 (xPos, yPos, 0);

				// with several buttons per line, fill each line before moving down
				if (buttonsPerLine > 1) {
					count++;
					if (count % buttonsPerLine == 0) {
						xPos = 0;
						yPos -= yPositionHeightOffset + yPositionSpacer;
					} else {
						xPos += xPositionWidthOffset + xPositionSpacer;
					}
				} else {
					// In single-column mode the x offsets are ignored.
					yPos -= yPositionHeightOffset + yPositionSpacer;
				}
			}
		}
	}

	// This can be overridden;
	public virtual void AddButtonToList(long passedObjectID) {
		// Unlike the override, this base version does no existence check and names the button by
		// its ID.
		GameObject newItemOnList = Instantiate (buttonPrefab);
		newItemOnList.transform.parent = targetParent.transform;
		newItemOnList.transform.localScale = new Vector3 (1f, 1f, 1f);
		newItemOnList.name = passedObjectID.ToString ();
		listButtons [passedObjectID] = newItemOnList;
	}

	// removes the object from the list and destroys its gameObject
	public void RemovedButtonFromList(long passedObjectID) {
		if (listButtons.ContainsKey(passedObjectID)) {
			// The null check covers buttons already destroyed elsewhere, and the key is removed
			// either way.
			if (listButtons [passedObjectID] != null) {
				Destroy (listButtons [passedObjectID]);
			}
			listButtons.Remove (passedObjectID);
		}
	}
}

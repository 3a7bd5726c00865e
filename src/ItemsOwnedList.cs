using UnityEngine;

/// <summary>
/// Lists one button per character object, keyed by objectID. The static instance is set in Awake
/// and cleared in OnDestroy, so callers must null-check it.
/// </summary>
public class ItemsOwnedList : ListBase {

	public static ItemsOwnedList instance;

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	void Start () {
		yPositionHeightOffset = 40;
		yPositionSpacer = 5;

		// Rebuilds the whole list, so calling it again never duplicates buttons.
		GetCharacterList ();
	}

	private void GetCharacterList() {

		// here I clear the whole list, and add every item all over again.
		ClearList ();
		AddAllCharacterObjects ();
		ReAlignList();
	}

	private void AddAllCharacterObjects() {

		// use the objectID of each character object to add it to the list
		foreach (System.Collections.Generic.KeyValuePair<long, CharacterObjectPrefabProfile> keyValue in CharacterObjects.instance.characterObjectPrefabByID) {
			AddButtonToList(keyValue.Key);
		}
	}

	public override void AddButtonToList(long passedObjectID) {

		// IDs not in the character dictionary are only logged, so no button is made for them.
		if(CharacterObjects.instance.characterObjectPrefabByID.ContainsKey(passedObjectID)) {
			GameObject newItemOnList = Instantiate(buttonPrefab);
			newItemOnList.transform.parent = targetParent.transform;
			newItemOnList.transform.localScale = new Vector3 (1f, 1f, 1f);

			// The Item Object will be called after the Object in the list
			newItemOnList.name = CharacterObjects.instance.characterObjectPrefabByID [passedObjectID].displayName;

			// this adds an itemPropertyScript - an extension of buttonPropertyScript to manage this item
			ButtonCharacterObject itemPropertyScript = newItemOnList.AddComponent<ButtonCharacterObject> ();
			// The button component carries the ID so clicks can be mapped back to the character.
			itemPropertyScript.objectID = passedObjectID;

			// This sets up our label, so we match the object name
			itemPropertyScript.GetComponent<ButtonProperties>().label.text = CharacterObjects.instance.characterObjectPrefabByID [passedObjectID].displayName;

			// The highlight is only set when it is a UILabel; other highlight widgets keep their
			// prefab look.
			if(itemPropertyScript.GetComponent<ButtonProperties>().highlight != null) {
				if (itemPropertyScript.GetComponent<ButtonProperties>().highlight is UILabel) {
					(itemPropertyScript.GetComponent<ButtonProperties>().highlight as UILabel)
						.text = CharacterObjects.instance.characterObjectPrefabByID [passedObjectID]
							.displayName;
				}
			}

			// Indexer assignment replaces an existing key, but it does not destroy the button
			// object already stored under that key.
			listButtons [passedObjectID] = newItemOnList;
		} else {
			Debug.Log ("AddButtonToList : passedObjectID = " + passedObjectID + " is not in the dictionary");
		}
	}
}

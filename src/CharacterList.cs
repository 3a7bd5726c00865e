/*
 * Builds the character-select grid: Start sets ListBase layout values, clears the list, adds one
 * button for each entry in CharacterObjects and realigns. Each button gets a ButtonCharacterObject
 * carrying its ID, label and highlight text from the display name, and a sprite when an image name
 * is set, and is stored in listButtons by ID.
 */
using UnityEngine;

using System.Collections.Generic;

public class CharacterList : ListBase
{
	public static CharacterList instance;

	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Clears the static reference so it no longer points at a destroyed list.
	/// </summary>
	void OnDestroy() 
	{
		instance = null;
	}

	void Start()
	{
		// Layout values are set before GetCharacterList, because ReAlignList runs right after the
		// buttons are added.
		yPositionHeightOffset = 60;
		yPositionSpacer = 5;
		
		xPositionWidthOffset = 60;
		xPositionSpacer = 5;
		
		buttonsPerLine = 2;

		GetCharacterList();
	}

	void GetCharacterList()
	{
		ClearList();

		AddAllCharacterObjects();

		ReAlignList();
	}

	void AddAllCharacterObjects()
	{
		foreach (KeyValuePair<long, CharacterObjectPrefabProfile> item in CharacterObjects.instance.characterObjectPrefabByID)
  		{
			AddButtonToList(item.Key);
		}
	}

	public override void AddButtonToList(long passedObjectID)
	{
		if (CharacterObjects.instance.characterObjectPrefabByID.ContainsKey(passedObjectID))
		{
			GameObject tempItem = Instantiate(buttonPrefab);
		
			tempItem.transform.parent = targetParent.transform;
			tempItem.transform.localScale = new Vector3 (1,1,1);
			tempItem.name = CharacterObjects.instance.characterObjectPrefabByID[passedObjectID].displayName;

			// The prefab must already carry a ButtonPropertiesCharacter on the same object, since
			// the lookup below relies on it.
			ButtonCharacterObject buttonReference = tempItem.AddComponent<ButtonCharacterObject>();
			buttonReference.objectID = passedObjectID;
			
			ButtonPropertiesCharacter buttonProperties = buttonReference.GetComponent<ButtonPropertiesCharacter>();
			
			buttonProperties.label.text = CharacterObjects.instance.characterObjectPrefabByID[passedObjectID].displayName;

			// Only a highlight that is a label gets the name; other widget kinds are left as they
			// are.
			if (buttonProperties.highlight != null && buttonProperties.highlight is UILabel)
			{
				(buttonProperties.highlight as UILabel).text = CharacterObjects.instance.characterObjectPrefabByID[passedObjectID].displayName;
			}

			if (CharacterObjects.instance.characterObjectPrefabByID[passedObjectID].characterImageName != string.Empty)
			{
				buttonProperties.characterImage.spriteName = CharacterObjects.instance.characterObjectPrefabByID[passedObjectID].characterImageName;
			}

			// Indexer assignment, so a repeated ID replaces the stored button instead of throwing.
			listButtons[passedObjectID] = tempItem;
		}
		else
		{
			Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID + " is not in the dictionary");
		}
	}
}

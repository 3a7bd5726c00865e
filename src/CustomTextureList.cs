/*
 * Fills a ListBase list with one button per custom texture profile held by CustomTextureObjects,
 * each labelled with the profile's display name. GetList clears, rebuilds and realigns the list in
 * that order. Each button is stored in listButtons under its texture id.
 */
using UnityEngine;

public class CustomTextureList : ListBase
{
	public static CustomTextureList instance;

	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}

	void Start ()
	{
		yPositionHeightOffset = 40.0f;
		yPositionSpacer = 5.0f;
	}

	public void GetList ()
	{
		ClearList();
		AddAllObjects();
		ReAlignList();
	}
	
	private void AddAllObjects ()
	{
		foreach(var entry in CustomTextureObjects.instance.objectPrefabByID)					
		{
			AddButtonToList(entry.Key);
		}
	}

	public override void AddButtonToList (long passedObjectID)
	{
		if (CustomTextureObjects.instance.objectPrefabByID.ContainsKey(passedObjectID))
		{
			GameObject updateButton = Instantiate(buttonPrefab);
			updateButton.transform.parent = targetParent.transform;
			updateButton.transform.localScale = new Vector3(1,1,1);
			updateButton.name = CustomTextureObjects.instance.objectPrefabByID[passedObjectID].displayName;
			// The texture button reuses ButtonCharacterObject to carry its id; the prefab must
			// already have a ButtonProperties component, since its label is written next.
			ButtonCharacterObject buttonRef = updateButton.AddComponent<ButtonCharacterObject>();
			buttonRef.objectID = passedObjectID;
			buttonRef.GetComponent<ButtonProperties>().label.text = CustomTextureObjects.instance.objectPrefabByID[passedObjectID].displayName;
			if (buttonRef.GetComponent<ButtonProperties>().highlight != null)
			{
				// The name is copied only into a highlight that is a UILabel; any other kind of
				// highlight is left as it is.
				if (buttonRef.GetComponent<ButtonProperties>().highlight is UILabel)
				{
					(buttonRef.GetComponent<ButtonProperties>().highlight as UILabel).text = CustomTextureObjects.instance.objectPrefabByID[passedObjectID].displayName;
				}
			}	
			listButtons[passedObjectID] = updateButton;
		}
		else
		{
			Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID + " is not in the dictionary");	
		}
	}
}

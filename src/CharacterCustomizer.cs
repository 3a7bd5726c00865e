using UnityEngine;


using PlayerIOClient;

/// <summary>
/// Character preview screen: shows the 3D model, colour, price or save buttons, and persists the
/// chosen look.
/// </summary>
public class CharacterCustomizer : MonoBehaviour
{
	public static CharacterCustomizer instance;
	
	/// <summary>
	/// Current values are unsaved preview state; saved values update only in SaveAndUpdate. Both
	/// start at character 10, which must be a key in the prefab dictionary.
	/// </summary>
	[System.NonSerialized] public long currentCharacterID = 10;
	[System.NonSerialized] public long savedCharacterID = 10;

	[System.NonSerialized] public Color currentColor = Color.white;
	[System.NonSerialized] public Color savedColor = Color.white;

	public GameObject colorPicker;

	public GameObject uiModel3DTarget;
	private GameObject currentUIModel3D;

	private SkinnedMeshRenderer[] currentUIModel3DSkinnedMeshRenderers;

	public UILabel characterNameLabel;

	public UILabel buyOnSaleLabel, buyPremiumPriceLabel;
	public GameObject buySet, saveSet, guestSet;

	/// <summary>
	/// Shared by both database callbacks; it only holds the type ID for the current loop pass.
	/// </summary>
	private long tempTypeID;
	
	void Awake()
	{
		instance = this;
	}
	
	public void ShowColorWheel(bool showUIElement)
	{
		colorPicker.SetActive(showUIElement);
	}
	
	/// <summary>
	/// The two database loads run asynchronously and each calls UpdateCenterModules again when it
	/// finishes, so the first redraw may show stale price and ownership.
	/// </summary>
	public void UpdateCharacterCustomizer()
	{
		CharacterList.instance.SetSelectedButton(currentCharacterID);
		UpdateCenterModules();
		UpdateCharacterShopInfo();
		UpdateOwnedCharacterListInfo();
	}
	
	public void SetCharacterOwned(long passedCharacterID)
	{
		currentCharacterID = passedCharacterID;
		UpdateCenterModules();
	}
	
	/// <summary>
	/// Does not reset currentColor, so the chosen colour carries over to the next character.
	/// </summary>
	public void SetCharacter(long passedCharacterID)
	{
		currentCharacterID = passedCharacterID;
		UpdateCenterModules();
	}
	
	public void UpdateCenterModules()
	{
		UpdateUIModel3D(currentCharacterID, uiModel3DTarget.transform);
		UpdateCharacterColorPreview(currentCharacterID, currentColor);
		// Throws if currentCharacterID is missing from the dictionary.
		ShowColorWheel(CharacterObjects.instance.characterObjectPrefabByID[currentCharacterID].allowColorChange);

		characterNameLabel.text = CharacterObjects.instance.characterObjectPrefabByID[currentCharacterID].displayName;
		
		// Exactly one of buy, save or guest sets is shown: guests first, then owned, then buyable.
		if (!BuilderUtils.IsGuest())
		{
			if (CharacterObjects.instance.characterObjectPrefabByID[currentCharacterID].isOwned)
			{
				buySet.SetActive(false);
				saveSet.SetActive(true);
				guestSet.SetActive(false);
			}
			else
			{
				SetBuyPrices();
				buySet.SetActive(true);
				saveSet.SetActive(false);
				guestSet.SetActive(false);
			}
		}
		else
		{
			buySet.SetActive(false);
			saveSet.SetActive(false);
			guestSet.SetActive(true);
		}
	}

	public void SetBuyPrices()
	{
		buyPremiumPriceLabel.text = CharacterObjects.instance.characterObjectPrefabByID[currentCharacterID].ItemPremiumCost.ToString();
		buyOnSaleLabel.text = CharacterObjects.instance.characterObjectPrefabByID[currentCharacterID].onSaleText;
	}
	
	/// <summary>
	/// Replaces the preview model; Destroy is deferred, so the old model lasts until the end of the
	/// frame.
	/// </summary>
	public void UpdateUIModel3D(long passedCharacterID, Transform targetTransform)
	{
		//The previous 3D model.
		if (currentUIModel3D != null)
		{
			// The mesh copies made below go with the model.
			for (int i = 0; i < currentUIModel3DSkinnedMeshRenderers.Length; i++)
			{
				Destroy(currentUIModel3DSkinnedMeshRenderers[i].sharedMesh);
			}
			Destroy(currentUIModel3D);
		}

		// Instantiate the new one.
		GameObject newUIModel3D = Instantiate(CharacterObjects.instance.characterObjectPrefabByID[passedCharacterID].uiModel3D);
		
		// Parenting
		newUIModel3D.transform.parent = targetTransform;
		newUIModel3D.transform.localPosition = new Vector3(0,0,0);
		newUIModel3D.transform.localScale = new Vector3(1,1,1);
		
		newUIModel3D.name = "uiModel " + passedCharacterID;

		currentUIModel3D = newUIModel3D;

		currentUIModel3DSkinnedMeshRenderers = newUIModel3D.GetComponentsInChildren<SkinnedMeshRenderer>();

		// This lets us update the mesh without changing the original as well
		for (int i = 0; i < currentUIModel3DSkinnedMeshRenderers.Length; i++)
		{
			// Get the mesh, and make a copy so we can modify the color.
			Mesh currentUIModel3DMesh = Instantiate(currentUIModel3DSkinnedMeshRenderers[i].sharedMesh);
			
			// Set the new mesh.
			currentUIModel3DSkinnedMeshRenderers[i].sharedMesh = currentUIModel3DMesh;
		}
	}

	/// <summary>
	/// Must run after UpdateUIModel3D, because it reads the renderers that call stores.
	/// </summary>
	public void UpdateCharacterColorPreview(long passedCharacterID, Color value)
	{
		// If the character does not allow color changes, set the value to usual color.
		if (CharacterObjects.instance.characterObjectPrefabByID[passedCharacterID].allowColorChange == false)
		{
			// Characters that cannot be recoloured are always shown in white, whatever the picked
			// colour.
			value = Color.white;
		}
		
		// Only update if there is something to update
		if (currentUIModel3DSkinnedMeshRenderers.Length > 0)
		{
			
			for (int i = 0; i < currentUIModel3DSkinnedMeshRenderers.Length; i++)// This lets us update the mesh without changing the original as well
			{
				CustomizationUtils.VertexColorMesh(currentUIModel3DSkinnedMeshRenderers[i].sharedMesh, value);
			}
			
		}
	}
	
	//This function should be called by the character select UI confirmation button. 
	public void SaveAndUpdate() 
	{
		// Sets the model in the running game and in saved preferences, then records it as saved.
		Debug.Log("saving color = " + ColorUtils.ColorToHex(currentColor));
		
		GameManager.instance.SetCharacterModel(currentCharacterID, currentColor); // Set in-game
		GameManager.instance.SaveCharacterModel(currentCharacterID, currentColor); // Set in-game save preferences
		
		instance.savedCharacterID = currentCharacterID;
		instance.savedColor = currentColor;
	}
	
	public void UpdateCharacterShopInfo()
	{
		// Loads up to 100 store entries with no index bounds; items past 100 keep their local
		// prices.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("StoreCharacters", "IndexByTypeID", null, null, null, 100, 
		                                                           delegate(DatabaseObject[] resultArray) 
		                                                           {
			/* Successfully loaded a range of database objects */
			
			if (resultArray != null && resultArray.Length > 0)
			{
				// Check each
				foreach(DatabaseObject itemResult in resultArray)
				{
					// Store items with a type ID not in the local dictionary are skipped.
					tempTypeID = itemResult.GetLong("T");
					
					if (CharacterObjects.instance.characterObjectPrefabByID.ContainsKey(tempTypeID))
					{
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].isEnabledOnServer = itemResult.GetBool("E");
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumCost = itemResult.GetInt("P");
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemVirtualCost = itemResult.GetInt("V");
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumOriginalCost = itemResult.GetInt("A");
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemVirtualOriginalCost = itemResult.GetInt("B");
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].isFree = itemResult.GetBool("F");

						// If the cost price isn't nothing, not the original price and not owned, then people can buy it on sale. Calculate how much off...
						if (CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumCost < CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumOriginalCost && !CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].isOwned)
						{  
							// Example: cost 75, original 100 gives 0.75, then 75, then 25, shown
							// as "25% Reduction". The fraction is cut, not rounded, so 2/3 gives
							// 66 and then 34.
							float percentOff = (float)CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumCost / (float)CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].ItemPremiumOriginalCost; // This gets the ratio between them (decimal place)
							percentOff = (int)(percentOff * 100); // This gets rid of the decimal places
 							percentOff = 100 - percentOff; // This subtracts the decimal places (it's the inverse)
							CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].onSaleText = percentOff.ToString() + "% " + Localization.Get("Reduction");
						}

					}
				}
				
				// Refreshes only when at least one row came back; an empty result or a failure
				// leaves the display unchanged.
				UpdateCenterModules(); // This last piece of info needed to be able to update and show sale price, etc.
			}
		}, 
		delegate(PlayerIOError error) 
		{ 
				/* 
				 *Something went wrong when loading the range.
				 */
			
				Debug.Log("failed = "+error);
		
		});
	}
	
	public void UpdateOwnedCharacterListInfo()
	{	
		// Both index bounds equal the player ID, so only this player's owned rows load, up to 100.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("OwnedCharacters", "IndexByOwner", null, (object)GameManager.yourPlayerID, (object)GameManager.yourPlayerID, 100, 
		                                                           delegate(DatabaseObject[] resultArray) 
		                                                           {
			/* Successfully loaded a range of database objects */
			if (resultArray != null && resultArray.Length > 0)
			{
				// Check each
				foreach(DatabaseObject itemResult in resultArray)
				{
					tempTypeID = itemResult.GetLong("T");
					
					if (CharacterObjects.instance.characterObjectPrefabByID.ContainsKey(tempTypeID))
					{
						// Ownership is only ever set to true here, never cleared.
						CharacterObjects.instance.characterObjectPrefabByID[tempTypeID].isOwned = true;
					}
				}

				UpdateCenterModules(); // This last piece of info needed to be able to update and show buy buttons
			}
		},
		delegate(PlayerIOError error) 
		{ 
				/* 
				 *Something went wrong when loading the range.
				 */
			
				Debug.Log("failed = "+error);
		
		});
	}
}

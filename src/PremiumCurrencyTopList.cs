/*
 * Shows the premium currency leaderboard held in PremiumCurrencyTopProfiles as a list of buttons,
 * using the ListBase helpers: GetPremiumTopList clears, adds one button per stored entry, then
 * realigns.
 */
using UnityEngine;
using System.Collections.Generic;

public class PremiumCurrencyTopList : ListBase
{
    public static PremiumCurrencyTopList instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        // Sets this list's row spacing fields, inherited from ListBase.
        yPositionHeightOffset = 36f;
        yPositionSpacer = 5f;
    }

    public void GetPremiumTopList()
    {
        ClearList();
        AddAllPremiumTopProfiles();
        ReAlignList();
    }

    public void AddAllPremiumTopProfiles()
    {
        foreach (KeyValuePair<long, PremiumCurrencyTopProfile> premiumTopProfile in PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID)
        {
            AddButtonToList(premiumTopProfile.Key);
        }
    }

    /// <summary>
    /// Builds one button from the entry with the given key: parents it under targetParent with unit
    /// scale, names it after the player, fills the name, the value with a " Coins" suffix and the
    /// player ID for the profile button, and stores it in listButtons under the same key; a missing
    /// key only logs.
    /// </summary>
    public override void AddButtonToList(long passedObjectID)
    {
        if (PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID.ContainsKey(passedObjectID))
        {
            GameObject tempButton = Instantiate(buttonPrefab);
            tempButton.transform.parent = targetParent.transform;
            tempButton.transform.localScale = new Vector3(1f, 1f, 1f);
            tempButton.name = "Top: " + PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID[passedObjectID].displayName;

            ButtonPropertiesPremiumTop tempButtonProperties = tempButton.GetComponent<ButtonPropertiesPremiumTop>();
            tempButtonProperties.label.text = PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID[passedObjectID].displayName;
            tempButtonProperties.valueLabel.text = PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID[passedObjectID].premiumValue.ToString() + " Coins";
            tempButtonProperties.buttonPlayerProfileObject.playerID = PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID[passedObjectID].playerID;

            listButtons[passedObjectID] = tempButton;
        }
        else
        {
            Debug.Log("AddButtonToList : passedObjectID = " + passedObjectID.ToString() + " is not in the dictionary");
        }
    }
}

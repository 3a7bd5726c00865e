/*
 * Builds, in Awake, a lookup from currency type ID to the purchasable currency profiles assigned
 * in the inspector, and exposes it through the static instance for
 * GetPremiumCurrencyProfileByTypeID.
 */
using UnityEngine;
using System.Collections.Generic;

public class PremiumCurrencyObjects : MonoBehaviour
{
    public static PremiumCurrencyObjects instance;
    public PremiumCurrencyObjectProfile[] premiumCurrencyObjectProfiles;
    public Dictionary<long, PremiumCurrencyObjectProfile> premiumCurrencyProfilesByTypeID = new Dictionary<long, PremiumCurrencyObjectProfile>();

    void Awake()
    {
        instance = this;
        for (int t = 0; t < premiumCurrencyObjectProfiles.Length; t++)
        {
            if (premiumCurrencyObjectProfiles[t] != null)
            {
                // Copies the inspector's int ID into the long key field before adding; null
                // entries are skipped, and a repeated ID stops Awake with an exception because
                // Dictionary.Add throws on a duplicate key.
                premiumCurrencyObjectProfiles[t].currencyTypeID = premiumCurrencyObjectProfiles[t]._currencyTypeID;
                premiumCurrencyProfilesByTypeID.Add(premiumCurrencyObjectProfiles[t].currencyTypeID, premiumCurrencyObjectProfiles[t]);
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public PremiumCurrencyObjectProfile GetPremiumCurrencyProfileByTypeID(long typeID)
    {
        if (premiumCurrencyProfilesByTypeID == null)
        {
            Debug.LogError("premiumCurrencyObjectPrefabByID is not filled in");
            return null;
        }

        // An unknown type ID falls back to the profile registered under ID 0, e.g. asking for 7
        // when only 0 and 1 exist returns profile 0.
        if (!premiumCurrencyProfilesByTypeID.ContainsKey(typeID))
        {
            return premiumCurrencyProfilesByTypeID[0];
        }

        return premiumCurrencyProfilesByTypeID[typeID];
    }
}

[System.Serializable]
public class PremiumCurrencyObjectProfile
{
    public int _currencyTypeID;
    public long currencyTypeID;
    public int currencyAmount;
    public int currencyBonusAmount;
    public int currencyOriginalAmount;
    public int currencyCost;
    public UILabel amountLabel;
    public UILabel bonusLabel;
    public UILabel originalLabel;
    public UILabel costLabel;

    public string productID = string.Empty;
    public bool isEnabledOnClient = true;
    [System.NonSerialized]
    public bool isEnabledOnServer = true;
}

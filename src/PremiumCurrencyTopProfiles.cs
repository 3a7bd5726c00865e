/*
 * Shared store, reached through the static instance, of leaderboard entries keyed by a long ID;
 * PremiumCurrencyTopList reads it to build its buttons, and the instance is cleared on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class PremiumCurrencyTopProfiles : MonoBehaviour
{
    public static PremiumCurrencyTopProfiles instance;
    public Dictionary<long, PremiumCurrencyTopProfile> premiumCurrencyTopProfilesByTypeID = new Dictionary<long, PremiumCurrencyTopProfile>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
}

[System.Serializable]
public class PremiumCurrencyTopProfile
{
    public int premiumValue;
    public string playerID = string.Empty;
    public string displayName = string.Empty;
}

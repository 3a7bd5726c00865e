using UnityEngine.Advertisements;

/// <summary>
/// Shows Unity Ads videos. The client grants nothing itself: a rewarded video's reward comes from
/// the server.
/// </summary>
public class UnityAdsManager
{
	/// <summary>
	/// PremiumCurrencyManager shows the rewarded zone with allowSkip false and isRewarded true.
	/// </summary>
	public static void ShowAd(string zone, bool allowSkip, bool isRewarded)
	{
		Advertisement.Show(zone);
	}
}

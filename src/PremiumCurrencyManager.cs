/*
 * Runs the premium currency shop: rewarded-video buttons for two ad services, four purchase
 * buttons and two server queries. A purchase looks up a product ID in PremiumCurrencyObjects,
 * which UpdatePremiumCurrencyShopInfo fills from the StorePremium table, so buying depends on that
 * data being loaded. UpdatePremiumCurrencyTopCollectors rebuilds the top-collector dictionary from
 * player objects and, when rows arrive, asks PremiumCurrencyTopList to redraw. Video buttons can
 * only appear on the Android Google Play build target.
 */
using UnityEngine;
using System.Globalization;
using PlayerIOClient;

public class PremiumCurrencyManager : MonoBehaviour {
	
	public static PremiumCurrencyManager instance;
	
	public GameObject watchVideoButton;
	public GameObject freePremiumMenuButton;
	
	public GameObject watchVideoButtonUnityAds;
	public GameObject freePremiumMenuButtonUnityAds;
	
	void Awake()
	{
		instance = this;
		
		// Both Google Play video buttons start hidden on every build target; the Unity Ads pair is
		// not touched here.
		ShowGooglePremiumVideoButtons(false);
	}
	
	/***************************************************************************************************/
	
	public void CollectDailyGiveAway()
	{
	}
	
	/***************************************************************************************************/
	
	public void WatchVideo()
	{
		// The thank-you pop-up appears on every click, whether or not a video is shown.
		MenuManager.instance.NewPopUp("Thank You!");
		
		// If no rewarded video is cached, this click only starts caching one; a video plays on a
		// later click once one is available.
		if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.IAPStore))
		{
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.IAPStore);
		}
		else
		{
			ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.IAPStore);
		}
	}
	
	/***************************************************************************************************/
	
	public void WatchVideoUnityAds()
	{
		MenuManager.instance.NewPopUp("Thank You!");
		
		// The Unity Ads buttons are hidden first. If no ad is ready, nothing plays and the buttons
		// stay hidden.
		ShowGooglePremiumVideoButtonsUnityAds(false);
		
		if (UnityEngine.Advertisements.Advertisement.isReady(null))
		{
			UnityAdsManager.ShowAd("rewardedVideoZone",false,true);
		}
	}
	
	/***************************************************************************************************/
	
	public void ShowGooglePremiumVideoButtons(bool showUIElement)
	{
		// On the Google Play build the buttons follow the argument, and SetActive is called only
		// on a change. On every other target both are forced off whatever is passed.
		if(GameManager._currentBuildTarget==GameManager.BuildTargetTypes.AndroidGooglePlay)
		{
			if(watchVideoButton.activeSelf!=showUIElement)
			{
				watchVideoButton.SetActive(showUIElement);
			}
			if(freePremiumMenuButton.activeSelf!=showUIElement)
			{
				freePremiumMenuButton.SetActive(showUIElement);
			}
		}
		else
		{
			watchVideoButton.SetActive(false);
			freePremiumMenuButton.SetActive(false);
		}
	}
	
	/***************************************************************************************************/
	
	public void ShowGooglePremiumVideoButtonsUnityAds(bool showUIElement)
	{
		// Also needs canShowAds; if either test fails, both Unity Ads buttons are forced off.
		if(GameManager._currentBuildTarget==GameManager.BuildTargetTypes.AndroidGooglePlay && GameManager.instance.canShowAds)
		{
			if(watchVideoButtonUnityAds.activeSelf!=showUIElement)
			{
				watchVideoButtonUnityAds.SetActive(showUIElement);
			}
			if(freePremiumMenuButtonUnityAds.activeSelf!=showUIElement)
			{
				freePremiumMenuButtonUnityAds.SetActive(showUIElement);
			}
		}
		else
		{
			watchVideoButtonUnityAds.SetActive(false);
			freePremiumMenuButtonUnityAds.SetActive(false);
		}
	}
	
	/***************************************************************************************************/
	
	public void BuyOneDollar()
	{
		Debug.Log("BuyOneDollar --------------------------");
		// The four buy buttons map to type IDs 0 to 3 in premiumCurrencyProfilesByTypeID.
		InitiateBuyPremiumCurrency(0);
	}
	
	/***************************************************************************************************/
	
	public void BuyFiveDollars()
	{
		InitiateBuyPremiumCurrency(1);
	}

	/***************************************************************************************************/
	
	public void BuyTenDollars()
	{
		InitiateBuyPremiumCurrency(2);
	}
	
	/***************************************************************************************************/
	
	public void BuyTwentyDollars()
	{
		InitiateBuyPremiumCurrency(3);
	}
	
	/***************************************************************************************************/
	
	public void InitiateBuyPremiumCurrency(long typeID)
	{
		Debug.Log("InitiateBuyPremiumCurrency --------------------------");
		
		// When buying is not allowed, only a pop-up appears. Otherwise the product ID is read from
		// the profile for typeID, which UpdatePremiumCurrencyShopInfo sets from the row's PID
		// field.
		if(GameManager.instance.allowCoinBuying)
		{
			
			Debug.Log("allowCoinBuying --------------------------");
			UnibillManager.instance.InitiatePurchase(typeID,PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[typeID].productID);
		}
		else
		{
			Debug.Log("did now allowCoinBuying --------------------------");
			MenuManager.instance.NewPopUp("Coming Soon. Sorry, Purchases are not yet available on this platform.");
		}
	}
	
	/***************************************************************************************************/
	
	public void UpdatePremiumCurrencyShopInfo()
	{
		// Loads at most 100 rows of StorePremium through the IndexByTypeID index; results arrive
		// in the success delegate.
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("StorePremium", "IndexByTypeID",null, null, null,100, delegate(DatabaseObject[] resultArray) {
					
			if(resultArray!=null && resultArray.Length>0)
			{
				foreach(DatabaseObject dbo in resultArray)
		        {					
					long tempTypeID = dbo.GetLong("T");
					
					// Rows whose T value has no local profile are skipped, so only items already
					// known to PremiumCurrencyObjects are updated.
					if(PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID.ContainsKey(tempTypeID))
					{	
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].isEnabledOnServer = dbo.GetBool("E");
						
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].currencyAmount = dbo.GetInt("A");
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].currencyBonusAmount = dbo.GetInt("B");
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].currencyOriginalAmount = dbo.GetInt("OA");
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].currencyCost = dbo.GetInt("C");
						
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].productID = dbo.GetString("PID");
						
						
						// The labels are filled from the same row as the stored fields, so the
						// displayed and stored values match.
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].amountLabel.text = dbo.GetInt("A").ToString();
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].bonusLabel.text = "+ "+dbo.GetInt("B").ToString();
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].originalLabel.text = dbo.GetInt("OA").ToString();
						// The cost is stored in cents: C = 499 becomes 4.99 and is formatted as
						// "$4.99" for en-US, whatever the device's locale.
						PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[tempTypeID].costLabel.text = (dbo.GetInt("C")*0.01f).ToString("C", new CultureInfo("en-US"));
					}
				}
			}
			
		 }, delegate(PlayerIOError error) {
			// Failures are only logged, and the profiles keep whatever values they had before.
			Debug.Log("failed = "+error.ToString());
		}
		);
	}
	
	/***************************************************************************************************/
	
	public void UpdatePremiumCurrencyTopCollectors()
	{
		// rank counts only accepted rows, so the keys run 0, 1, 2 with no gaps, in the order the
		// index returns rows.
		long rank = 0;
		// Cleared before the request is sent, so the dictionary stays empty until a reply arrives
		// and remains empty if the load fails.
		PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID.Clear();
		
		GameManager.instance.pioCurrentLoginClient.BigDB.LoadRange("PlayerObjects", "IndexByTotalCollectedPremium",null, null, null,10, delegate(DatabaseObject[] resultArray) {
			
			if(resultArray!=null && resultArray.Length>0)
			{
				foreach(DatabaseObject dbo in resultArray)
		        {	
					// Rows whose TCP is zero or less are skipped and do not use up a rank.
					if(dbo.GetInt("TCP")>0 && !PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID.ContainsKey(rank))
					{
						PremiumCurrencyTopProfile tempPremiumCurrencyTopProfile = new PremiumCurrencyTopProfile();
					
						tempPremiumCurrencyTopProfile.playerID = dbo.Key;
						tempPremiumCurrencyTopProfile.displayName = ColorUtils.ReplaceSimpleName(dbo.GetString("UserName"));
						tempPremiumCurrencyTopProfile.premiumValue = dbo.GetInt("TCP");
					
						PremiumCurrencyTopProfiles.instance.premiumCurrencyTopProfilesByTypeID.Add(rank,tempPremiumCurrencyTopProfile);
						rank++;
					}
				}

				// Called only when rows arrived; an empty or null result never triggers a redraw.
				PremiumCurrencyTopList.instance.GetPremiumTopList();
			}
			
		}, delegate(PlayerIOError error) {
			Debug.Log("failed = "+error.ToString());
		}
		);
	}
}

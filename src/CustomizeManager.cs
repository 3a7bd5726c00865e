/*
 * Switches the customize menu between the character, weapon, premium currency and purchase history
 * views. Each Customize method stores its screen in GameManagerMenu's displayScreenType, ticks the
 * matching toggle through SetMenuSelection, refreshes that view through its own manager, and then
 * rewrites the coin balance label. Awake saves the premium toggle's starting position so
 * ShowGetCoinsButton can put it back later.
 */
using UnityEngine;

public class CustomizeManager : MonoBehaviour {
	
	public static CustomizeManager instance;

	// store the items in the menu to be controlled
	public UIToggle characterUIToggle;
	public UIToggle weaponUIToggle;
	public UIToggle premiumUIToggle;
	public UIToggle purchaseHistoryUIToggle;

	public UILabel premiumBalanceLabel;

	public GameObject buyCoinsMenu;
	public GameObject thankYouMenu;

	[System.NonSerialized]
	public Vector3 premiumUITogglePosition;

	void Awake () {
		instance = this;
		thankYouMenu.SetActive (false);
		buyCoinsMenu.SetActive (true);
		// This is read once, before anything moves the toggle, so ShowGetCoinsButton(true) has a
		// position to go back to.
		premiumUITogglePosition = premiumUIToggle.transform.localPosition;
	}

	/// <summary>
	/// Any screen type other than these four leaves every toggle as it is.
	/// </summary>
	public void SetMenuSelection() {

		switch(GameManagerMenu.thisInstance.displayScreenType) {

		case GameManagerMenu.DisplayScreenTypes.CustomizeCharacter:
			characterUIToggle.value = true;
			break;

		case GameManagerMenu.DisplayScreenTypes.CustomizeWeapon:
			weaponUIToggle.value = true;
			break;

		case GameManagerMenu.DisplayScreenTypes.PremiumCurrency:
			premiumUIToggle.value = true;
			break;

		case GameManagerMenu.DisplayScreenTypes.PurchaseHistory:
			purchaseHistoryUIToggle.value = true;
			break;
		}
	}

	public void CustomizeCharacter() {
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.CustomizeCharacter;
		SetMenuSelection ();

		CharacterCustomizer.instance.UpdateCharacterCustomizer ();

		UpdateBalanceDisplay ();
	}

	public void CustomizeWeapon() {
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.CustomizeWeapon;
		SetMenuSelection ();

		WeaponTextureController.instance.UpdateAllDisplays ();

		UpdateBalanceDisplay ();
	}

	public void CustomizePremiumCurrency() {
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.PremiumCurrency;
		SetMenuSelection ();

		PremiumCurrencyManager.instance.UpdatePremiumCurrencyShopInfo ();
		PremiumCurrencyManager.instance.UpdatePremiumCurrencyTopCollectors ();

		UpdateBalanceDisplay ();
	}

	public void CustomizePurchaseHistory() {
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.PurchaseHistory;
		SetMenuSelection ();

		UpdateBalanceDisplay ();
	}

	public void ShowGetCoinsButton(bool showUIElement) {
		if(showUIElement) {
			premiumUIToggle.transform.localPosition = premiumUITogglePosition;
		} else {
			// Hiding moves the toggle to the fixed local offset (0, 50, 0) and leaves it active.
			premiumUIToggle.transform.localPosition = new Vector3 (0f, 50f, 0f);
		}
	}

	public void ShowCBRewardAndGoToCurrency() {
		PremiumCurrencyManager.instance.WatchVideo ();
	}

	public void ShowUAdsRewardAndGoToCurrency() {
		PremiumCurrencyManager.instance.WatchVideoUnityAds ();
	}

	public void UpdateBalanceDisplay() {
		// While the label is disabled its text is left out of date, and the next call made while
		// it is enabled rewrites it.
		if(premiumBalanceLabel.enabled) {
			premiumBalanceLabel.text = Localization.Get ("YourCoins") + ": " + GameManager.userPremiumBalance;
		}
	}

	/// <summary>
	/// Shows the thank you panel in place of the buy coins panel, the reverse of the pair Awake
	/// sets.
	/// </summary>
	public void ShowThankYouMessage() {
		thankYouMenu.SetActive (true);
		buyCoinsMenu.SetActive (false);
	}

}

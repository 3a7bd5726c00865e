using UnityEngine;

/// <summary>
/// Buys coin packs through the store's billing. A paid purchase goes to the server with its
/// receipt, and the coins arrive with the server's balance message.
/// </summary>
public class UnibillManager : MonoBehaviour {

	public static UnibillManager instance;

	long purchaseTypeID;

	void Awake() {
		instance = this;
	}

	void OnEnable() {
		Unibiller.onPurchaseCompleteEvent += PurchaseComplete;
		Unibiller.onPurchaseFailed += PurchaseFailed;
	}

	void OnDisable() {
		Unibiller.onPurchaseCompleteEvent -= PurchaseComplete;
		Unibiller.onPurchaseFailed -= PurchaseFailed;
	}

	public void InitiatePurchase(long typeID, string productID) {
		purchaseTypeID = typeID;
		Unibiller.initiatePurchase(productID);
	}

	void PurchaseComplete(PurchaseEvent purchase) {
		GameManager.instance.BuyPremiumCurrency(purchaseTypeID, purchase.productId, purchase.receipt);
	}

	void PurchaseFailed(string productID) {
		Debug.Log("Purchase failed: " + productID);
		MenuManager.instance.NewPopUp("The purchase was not completed.");
	}
}

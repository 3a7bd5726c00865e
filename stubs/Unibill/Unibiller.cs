// Stand-in for the Unibill in-app billing kit: no store exists, so every purchase fails as not paid unless a test marks it paid.
using System;
using System.Collections.Generic;

public class PurchaseEvent {
	public string productId;
	public string receipt;
}

public static class Unibiller {
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<string> onPurchaseFailed;

	static readonly HashSet<string> paidForTest = new HashSet<string>();

	public static void initiatePurchase(string productId) {
		if (paidForTest.Remove(productId)) {
			if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { productId = productId, receipt = "receipt-" + productId });
			return;
		}
		if (onPurchaseFailed != null) onPurchaseFailed(productId);
	}

	// Test only: the next initiatePurchase of this product succeeds.
	public static void MarkPaidForTest(string productId) {
		paidForTest.Add(productId);
	}
}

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

	static readonly Dictionary<string, int> paidForTest = new Dictionary<string, int>();
	static int receiptCounter;

	public static void initiatePurchase(string productId) {
		int marks;
		if (productId != null && paidForTest.TryGetValue(productId, out marks) && marks > 0) {
			if (marks == 1) paidForTest.Remove(productId); else paidForTest[productId] = marks - 1;
			receiptCounter++;
			PurchaseEvent e = new PurchaseEvent { productId = productId, receipt = "receipt-" + productId + "-" + receiptCounter };
			if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(e);
			return;
		}
		if (onPurchaseFailed != null) onPurchaseFailed(productId);
	}

	// Test only: the next initiatePurchase of this product succeeds (once per call).
	public static void MarkPaidForTest(string productId) {
		int marks;
		paidForTest.TryGetValue(productId, out marks);
		paidForTest[productId] = marks + 1;
	}
}

// Stand-in for the Prime31 Google Play billing plug-in's event hub and data types (see GoogleIAB).
using System;
using System.Collections.Generic;

namespace Prime31
{
	// Delegate fields rather than events, so that GoogleIAB can raise them; callers only add and remove handlers.
	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string price { get; set; }
		public string priceCurrencyCode { get; set; }

		public override string ToString()
		{
			return "[GoogleSkuInfo] " + productId + ": " + price + " " + priceCurrencyCode;
		}
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased
		}

		public string orderId { get; set; }
		public string productId { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
		public string purchaseToken { get; set; }
		public string signature { get; set; }
	}
}

// Stand-in for the Prime31 Google Play billing plug-in: answers unpaid (purchases are cancelled) unless a test sets GoogleIAB.testPays; events fire at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class GoogleIAB
	{
		// Set only by tests: purchases then succeed and stay owned until consumed.
		public static bool testPays;
		public static readonly List<GooglePurchase> ownedPurchases = new List<GooglePurchase>();

		private static readonly string[] priceTable = { "0.99", "1.99", "4.99", "9.99", "19.99", "49.99" };
		private static int orderCount;

		public static void init(string publicKey)
		{
			GoogleIABManager.billingSupportedEvent?.Invoke();
		}

		public static void unbindService()
		{
		}

		// Every SKU asked for is listed, the n-th at the n-th price of the table; owned purchases among them come back too.
		public static void queryInventory(string[] skus)
		{
			var skuInfos = skus.Select((sku, i) => new GoogleSkuInfo { productId = sku, price = priceTable[i % priceTable.Length], priceCurrencyCode = "USD" }).ToList();
			var purchases = ownedPurchases.Where(p => skus.Contains(p.productId)).ToList();
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, skuInfos);
		}

		public static void purchaseProduct(string sku)
		{
			if (ownedPurchases.Any(p => p.productId == sku))
			{
				GoogleIABManager.purchaseFailedEvent?.Invoke("Item already owned", 7);
				return;
			}
			if (!testPays)
			{
				GoogleIABManager.purchaseFailedEvent?.Invoke("User cancelled: no payment", -1005);
				return;
			}

			orderCount++;
			var purchase = new GooglePurchase
			{
				orderId = "GPA.0000-" + orderCount,
				productId = sku,
				purchaseState = GooglePurchase.GooglePurchaseState.Purchased,
				purchaseToken = Guid.NewGuid().ToString("N"),
				signature = string.Empty
			};
			ownedPurchases.Add(purchase);
			GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
		}

		public static void consumeProduct(string sku)
		{
			var purchase = ownedPurchases.FirstOrDefault(p => p.productId == sku);
			if (purchase == null)
			{
				GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);
				return;
			}
			ownedPurchases.Remove(purchase);
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
		}
	}
}

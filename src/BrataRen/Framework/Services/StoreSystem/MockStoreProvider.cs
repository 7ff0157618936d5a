/*
 * IStore implementation that contacts no store. Products come straight from config.defaultProducts
 * and canMakePurchase is always true. FetchProducts and RestorePurchases report success at once.
 * Each purchase looks the product up in the config and calls confirmCallback synchronously,
 * without ever calling failureCallback.
 */
using System;
using BrataRen;

namespace BrataRen.Framework.Services.StoreSystem
{
    internal class MockStoreProvider : IStore
    {
        public MockStoreProvider(Config config) : base(config) { }

        public override Product[] products
        {
            get
            {
                return this.config.defaultProducts;
            }
        }

        public override bool canMakePurchase
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Declared to satisfy the abstract event, but never raised in this class.
        /// </summary>
        public override event OnPurchaseProductHandler OnPurchaseProduct;

        /// <summary>
        /// Does nothing here, so neither callback is ever called.
        /// </summary>
        public override void FetchStoreItem(Action<bool> callback, Action<string> restoreItemCB)
        {    
        }

        public override void FetchProducts(Action<bool> callback)
        {
            callback(true);
        }

        public override void RestorePurchases(Action<bool, Product[]> callback)
        {
            // Reports success with a null product array, so callers must handle null.
            callback(true, null);
        }

        public override void PurchaseProductWithType(int productType, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback)
        {
            // Value throws InvalidOperationException when the config lookup returns null.
            var product = config.GetProductWithType(productType).Value;

            UnityEngine.Debug.Log("[StoreAdapter] Could not set didIAP because the player is not authenticated.");
            GameServices.GetDB().SetBool("trysyncdidiap", true, true);
            UnityEngine.Debug.Log("MOCK PurchaseItem (" + productType + ") with price (" + product.priceText + ")");
            // The boolean returned by confirmCallback is ignored.
            confirmCallback(product);
        }

        public override void PurchaseProductWithID(string productID, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback)
        {
            var product = config.GetProductWithID(productID).Value;

            UnityEngine.Debug.Log("[StoreAdapter] Could not set didIAP because the player is not authenticated.");
            GameServices.GetDB().SetBool("trysyncdidiap", true, true);
            UnityEngine.Debug.Log("MOCK PurchaseItem (" + productID + ") with price (" + product.priceText + ")");
            confirmCallback(product);
        }
    }
}

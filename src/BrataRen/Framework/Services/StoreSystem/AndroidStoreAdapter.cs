/*
 * Google Play billing adapter for the store service, built on Prime31's GoogleIAB plugin. Every
 * store operation is wrapped in a request object (Consume, Purchase, QueryInventory): its Execute
 * subscribes to the plugin's static result events and then calls the plugin, and results come back
 * through callbacks the adapter builds for each call. Start first retries stored receipt
 * verifications. It then runs Init and, when billing is supported, an inventory query that fills
 * the product list from the Config catalog. Purchases are refused until that fetch is done, and
 * they flow through the plugin purchase, consumption of consumable products, then receipt
 * verification and revenue tracking.
 */
using UnityEngine;
using System.Linq;
using System;
using Prime31;
using System.Collections.Generic;
using Newtonsoft.Json;
using BrataRen.Bounzy;
using BrataRen.Framework.Logger;
using BrataRen.Framework.Services.Verification;
using BrataRen.Framework.Services.OFACIntegrationSDK;

namespace BrataRen.Framework.Services.StoreSystem
{
	/// <summary>
	/// Relies on members it does not declare and takes from IStore: config, MakeRequest,
	/// OnRequestComplete, ClearQueue, _currentRequest, canMakePurchase, didFetchProducts, products
	/// and the pending-verification helpers.
	/// </summary>
	public sealed class AndroidStoreAdapter : IStore
	{
		public AndroidStoreAdapter(Config config) : base(config) 
		{
			// Created once per adapter; TrackPurchase and VerifyPending skip verification entirely
			// when this is null.
			verifier = VerifierFactory.create("android", new CoroutineController.CoroutineContollerImpl());
		}

		/// <summary>
		/// Raised only from FetchProducts' restore path, once for each restored product whose
		/// transaction finished successfully.
		/// </summary>
		public override event OnPurchaseProductHandler OnPurchaseProduct;

		private IVerifier verifier;
		private LogWriter logger = GGLogger.GetLogWriter(typeof(AndroidStoreAdapter), false);

		public override void Start()
		{
			// Initial Request
			Debug.Log("Will make init request");

			// First verify all the pending verifications
			List<PendingVerification> verifications = GetPendingVerifications();
			// The stored list is emptied before the retries start, so entries that fail again come
			// back only through AddPendingVerification inside VerifyPending.
			GameServices.GetDB().SetString("pendingverification", string.Empty, throwEvent: true);
			if (verifications != null)
			{
				foreach (PendingVerification verification in verifications)
				{
					VerifyPending(verification);
				}
			}

			// canMakePurchase is set from the Init result, and the Init request is completed
			// before the automatic inventory fetch is queued.
			MakeRequest(new Init(config.GOOGLE_STOREKEY, (isBillingSupported) => 
			{
				Debug.Log ("Init completed. Is billing supported: " + isBillingSupported);
				canMakePurchase = isBillingSupported;
				OnRequestComplete ();
				if (canMakePurchase)
				{
					Debug.Log ("Will fetch products");
					FetchProducts(null);
				}
			}));
		}

		public override void Destroy()
		{
			GoogleIAB.unbindService();
		}

		/// <summary>
		/// Queries inventory for every Config product ID. callback gets false when billing is
		/// unavailable, when products were already fetched, or when the query fails, and it gets
		/// true once the product list has been rebuilt.
		/// </summary>
		public override void FetchProducts(Action<bool> callback)
		{
			if (!canMakePurchase)
			{
				Debug.Log ("User cannot make purchase");
				if (callback != null)
				{
					callback (false);
				}
				return;
			}

			if (didFetchProducts)
			{
				Debug.Log ("Already fetched products. Calling callback");
				if (callback != null)
				{
					callback (false);
				}
				return;
			}

			Action<GoogleSkuInfo[]> completionHandler = (products) => 
			{
				Debug.Log ("Query succesfull.");
				foreach (var sku in products)
				{
					Debug.Log(sku);
				}

				// Keeps only SKUs that Config knows and pairs each with its Config entry. For
				// example, if the store returns SKUs a and b but Config lists only a, products
				// holds one Product built from a.
				this.products = products.Where(sku => 
				{
					return this.config.GetProductWithID(sku.productId).HasValue;
				}).Select(sku => 
				{
					return new Product(sku, this.config.GetProductWithID(sku.productId).Value);
				}).ToArray();

				// The order comes from Product's own comparison.
				Array.Sort(this.products);

				OnRequestComplete();
				if (callback != null)
				{
					callback (true);
				}
			};

			// Gets owned purchases before completionHandler runs. Consumables are consumed again
			// and passed to TrackPurchase before OnPurchaseProduct fires, while non-consumables
			// fire the event at once.
			Action<GooglePurchase[]> restoreHandler = (purchases) => 
			{
				foreach(var purchase in purchases)
				{
					Debug.Log ("Restored product: " + purchase.productId);

					if (!this.config.GetProductWithID(purchase.productId).HasValue)
					{
						return;
					}

					Product restoredProduct = this.config.GetProductWithID(purchase.productId).Value;
					FinishTransaction(restoredProduct, purchase, (successful, isConsumable) => 
					{
						if (successful == true)
						{
							if (isConsumable)
							{
								Debug.Log ("Restored product is consumable. Consume & track purchase");
								TrackPurchase (restoredProduct, purchase);
							}
						}

						if (successful == true)
						{
							Debug.Log ("Product restored successfully");
							if (OnPurchaseProduct != null)
							{
								OnPurchaseProduct (restoredProduct);
							}
						}
					});
				}
			};

			// ClearQueue drops any queued requests before this one is completed, so nothing waits
			// behind a failed query.
			Action failureHandler = () => 
			{
				Debug.Log ("Fetch product failed");
				ClearQueue ();
				OnRequestComplete();
				if (callback != null)
				{
					callback (false);
				}
			};

			// The running query's handlers are replaced, not added to, so only the latest caller's
			// callbacks run when it finishes.
			if (_currentRequest is QueryInventory)
			{
				Debug.Log ("Already fetching inventory. Attaching new callback");
				QueryInventory queryReq = (QueryInventory)_currentRequest;
				queryReq.completionCallback = completionHandler;
				queryReq.restoreCallback = restoreHandler;
				queryReq.failureCallback = failureHandler;
				return;
			}
			else
			{
				Debug.Log ("Making new fetch product request");
				MakeRequest (new QueryInventory(config.GetProductIDs(), completionHandler, restoreHandler, failureHandler));
			}
		}

		/// <summary>
		/// Unlike FetchProducts, this always issues a new query, with no billing or already-fetched
		/// guard, and it reports restored product IDs through restoreItemCb instead of
		/// OnPurchaseProduct.
		/// </summary>
		public override void FetchStoreItem(Action<bool> callback, Action<string> restoreItemCb)
		{
			Debug.Log("@@@ ATTEMPTING STORE FETCH");
			Action<GoogleSkuInfo[]> completionHandler = (storeKitProducts) =>
			{
				Debug.Log("@@@ Query successfull! " + storeKitProducts.Length);

				// The array is rebuilt from the whole filtered list each time a known SKU is seen.
				// If no returned SKU is in Config, products keeps its previous value.
				foreach (var sku in storeKitProducts)
				{
					if (config.GetProductWithID(sku.productId).HasValue)
					{
						Debug.Log("@@@ Fetched product with id: " + sku.productId);
						products = storeKitProducts.Where(
						sku2 => this.config.GetProductWithID(sku2.productId).HasValue
						)
						.Select(sku3 => new Product(sku3, config.GetProductWithID(sku3.productId).Value))
						.ToArray();

						Array.Sort(products);
					}
					else
					{
						Debug.Log("@@@ Product with id " + sku.productId + " was not found in game");
					}
				}
				OnRequestComplete();
				if (callback != null)
				{
					callback(true);
				}
			};

			Action<GooglePurchase[]> restoreHandler = (purchases) => 
			{
				foreach(var purchase in purchases)
				{
					Debug.Log ("Restored product: " + purchase.productId);

					if (!this.config.GetProductWithID(purchase.productId).HasValue)
					{
						return;
					}

					Product restoredProduct = config.GetProductWithID(purchase.productId).Value;
					FinishTransaction(restoredProduct, purchase, (successful, isConsumable) => 
					{
						if (successful == true)
						{
							if (isConsumable)
							{
								Debug.Log ("Restored product is consumable. Consume & track purchase");
								TrackPurchase (restoredProduct, purchase);
							}
						}

						if (successful == true)
						{
							Debug.Log ("Product restored successfully");
							Debug.Log ("Adding restored item: " + restoredProduct.id);
							if (restoreItemCb != null)
							{
								Debug.Log ("Calling restore callback: " + restoredProduct.id);
								restoreItemCb(restoredProduct.id);
							}
						}
					});
				}
			};

			Action failureHandler = () => 
			{
				ClearQueue();
				OnRequestComplete();
				Debug.Log("Fail to fetch products");
				if (callback != null)
				{
					callback(false);
				}
			};

			Debug.Log("Making new fetch product request");
			MakeRequest(new QueryInventory(config.GetProductIDs(), completionHandler, restoreHandler, failureHandler));
		}

		public override void RestorePurchases(Action<bool, Product[]> callback)
		{
			List<Product> restored = new List<Product>();
			// Non-consumable restores reach the list synchronously, before the query's completion
			// callback runs; consumable ones are added only when their Consume request finishes.
			FetchStoreItem((success) => callback(success, restored.ToArray()), (id) => restored.Add(config.GetProductWithID(id).Value));
		}

		/// <summary>
		/// Finds the product by numeric type and skips the OFAC check done by
		/// PurchaseProductWithID. The guards run in order (billing, fetched, product present), and
		/// each reports its own StoreError.
		/// </summary>
		public override void PurchaseProductWithType(int productType, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback)
		{
			if (!canMakePurchase)
			{
				Debug.Log("User cannot make purchase");
				if (failureCallback != null)
				{
					failureCallback(StoreError.STORE_ERROR);
				}
				return;
			}

			if (!didFetchProducts)
			{
				Debug.Log("Cannot make purchase before fetching");
				if (failureCallback != null)
				{
					failureCallback(StoreError.PRODUCTS_NOT_FETCHED);
				}
				return;
			}

			bool productExists = GetProductWithType(productType).HasValue;
			if (!productExists)
			{
				Debug.Log ("Product is not in list");
				if (failureCallback != null)
				{
					failureCallback(StoreError.PRODUCT_NOT_AVAILABLE);
				}
				return;
			}


			Product product = GetProductWithType(productType).Value;
			// On success the product is consumed if consumable, then granted through
			// confirmCallback and tracked. On failure the error is passed on, apart from the
			// already-owned case below.
			Purchase purchase = new Purchase (product, (googlePurchase) => 
				{
					Debug.Log("Purchase success");
					Debug.Log("Finishing transaction");
					FinishTransaction(product, googlePurchase, (success, isConsumable) => 
						{
							if (success == true)
							{
								Debug.Log("Transaction success");
								confirmCallback(product);
	                            TrackPurchase(product, googlePurchase);
							}
							else
							{
								Debug.Log("Transaction fail");
								if (failureCallback != null)
								{
									failureCallback(StoreError.STORE_ERROR);
								}
							}
							OnRequestComplete();
						});
				},
				(error) => {
					// For a consumable reported as ALREADY_OWNED, the owned item is consumed by ID
					// and, on success, granted through confirmCallback. TrackPurchase is not
					// called because no GooglePurchase is available on this path.
					if (error == StoreError.ALREADY_OWNED && product.isConsumable)
					{
						// If the item was already owned, but it is consumable, try and consume the item
						Debug.Log ("Consumable product is already owned. Trying to consume it");
						FinishTransaction(product, null, (success, _) => 
							{
								if (success == true)
								{
									Debug.Log("Transaction success");
									confirmCallback(product);
								}
								else
								{
									Debug.Log("Transaction fail");
									if (failureCallback != null)
									{
										failureCallback(StoreError.STORE_ERROR);
									}
								}
								OnRequestComplete();
							});
						return;
					}

					Debug.Log("Purchase failure");
					if (failureCallback != null)
					{
						failureCallback(error);
					}
					// Every success and failure path ends in OnRequestComplete, so the purchase
					// request is always completed.
					OnRequestComplete();
				});

			Debug.Log("Making the purchase: " + productType);
			MakeRequest (purchase);
		}

		/// <summary>
		/// Purchasing goes ahead only when the client status string equals "enabled". Any other
		/// status, or a failed status lookup, ends in OFAC_ERROR.
		/// </summary>
		public override void PurchaseProductWithID(string productID, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback)
		{
			ServiceLocator.Instance.GetService<IOFACIntegrationService>().CheckStatusForClient(
				(status) => 
			{
				if (status == "enabled")
				{
					logger.Debug("OFAC status enabled. Purchasing can be made.");
		            PurchaseProductWithIDHelper(productID, confirmCallback, failureCallback);
				}
				else
				{
					logger.Warning("OFAC status disabled. Purchasing cannot be made.");
					failureCallback(StoreError.OFAC_ERROR);
				}
			}, 
				() => 
				{
					logger.Warning("OFAC status retrieval failed. Purchasing cannot be made.");
					failureCallback(StoreError.OFAC_ERROR);
				}
				);
		}

	    /// <summary>
	    /// Same flow as PurchaseProductWithType, except that the product is found by store ID.
	    /// </summary>
	    private void PurchaseProductWithIDHelper(string productID, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback)
		{
			if (!canMakePurchase)
			{
				Debug.Log("User cannot make purchase");
				if (failureCallback != null)
				{
					failureCallback(StoreError.STORE_ERROR);
				}
				return;
			}

			if (!didFetchProducts)
			{
				Debug.Log("Cannot make purchase before fetching");
				if (failureCallback != null)
				{
					failureCallback(StoreError.PRODUCTS_NOT_FETCHED);
				}
				return;
			}

			bool productExists = GetProductWithID(productID).HasValue;
			if (!productExists)
			{
				Debug.Log("Product is not in list");
				if (failureCallback != null)
				{
					failureCallback(StoreError.PRODUCT_NOT_AVAILABLE);
				}
				return;
			}

			Product product = GetProductWithID(productID).Value;
			Purchase purchase = new Purchase (product, (googlePurchase) => 
				{
					Debug.Log("Purchase success");
					Debug.Log("Finishing transaction");
					FinishTransaction(product, googlePurchase, (success, isConsumable) => 
						{
							if (success == true)
							{
								Debug.Log("Transaction success");
								confirmCallback(product);
	                            TrackPurchase(product, googlePurchase);
							}
							else
							{
								Debug.Log("Transaction fail");
								if (failureCallback != null)
								{
									failureCallback(StoreError.STORE_ERROR);
								}
							}
							OnRequestComplete();
						});
				},
				(error) => {
					if (error == StoreError.ALREADY_OWNED && product.isConsumable)
					{
						// If the item was already owned, but it is consumable, try and consume the item
						Debug.Log ("Consumable product is already owned. Trying to consume it");
						FinishTransaction(product, null, (success, _) => 
							{
								if (success == true)
								{
									Debug.Log("Transaction success");
									confirmCallback(product);
								}
								else
								{
									Debug.Log("Transaction fail");
									if (failureCallback != null)
									{
										failureCallback(StoreError.STORE_ERROR);
									}
								}
								OnRequestComplete();
							});
						return;
					}

					Debug.Log("Purchase failure");
			        if (failureCallback != null)
			        {
				        failureCallback(error);
			        }
					OnRequestComplete();
				});

			Debug.Log("Making the purchase: " + productID);
			MakeRequest (purchase);
	    }

		/// <summary>
		/// Non-consumables finish immediately with (true, false) and send no request. Consumables
		/// are consumed by product ID and report (success, true) when the plugin answers.
		/// </summary>
		private void FinishTransaction(Product product, GooglePurchase transaction, Action<bool, bool> callback)
		{
			if (!product.isConsumable)
			{
				Debug.Log ("Item is non-consumable");
				if (callback != null)
				{
					callback(true, false);
				}
				return;
			}

			Consume consume = new Consume (product.id, (success) => 
				{
					Debug.Log ("Consume is finished");
					if (callback != null)
					{
						callback(success, true);
					}
				});

			// Before fetching any transactions, make consume request
			consume.Execute();
		}

		/// <summary>
		/// The did-IAP flags and the banner change are applied before the verifier check, so they
		/// happen even when no verifier exists.
		/// </summary>
		private void TrackPurchase(Product product, GooglePurchase transaction)
		{
			Debug.Log("[StoreAdapter] Could not set didIAP because the player is not authenticated.");
			GameServices.GetDB().SetBool("trysyncdidiap", true, true);
			PlayerUtils.SetDidIAP(true, true);
			GameServices.GetAdManager().HideBanner();

			if (verifier == null)
			{
				return;
			}

			// These keys are what VerifyPending rebuilds from a stored PendingVerification, so
			// both dictionaries must stay in step.
			Dictionary<string, string> receiptDict = new Dictionary<string, string>
			{
				{"appId", Framework.Context.Context.GetInstance().GetData("AnalyticsService", "ApplicationId").ToString()},
				{"bundleId", Application.identifier},
				{"appVersion", Framework.Core.AppSettings.version},
				{"userId", GameServices.GetUserService().GetUserID()},
				{"productId", product.id},
				{"receipt", transaction.purchaseToken},
				{"signature", transaction.signature},
			};
			IReceipt receipt = verifier.createReceiptFromDictionary(receiptDict);

			// Verify the transaction if verifier exists
			Debug.Log ("Receipt created for product: " + product.id);
			Debug.Log("Purchase will be verified");
			Dictionary<string, string> eventDataMap = new Dictionary<string, string>
			{
				{"sku", product.id},
				{"local_amount", product.localPrice},
				{"currency", product.currencyText},
				{"receipt", transaction.purchaseToken},
				{"transactionID", transaction.orderId},
				{"signature", transaction.signature}
			};
			// The price is sent in hundredths, rounded: a defaultPrice of 4.99 gives 499.
			GGAnalytics.SDK.Event analyticsEvent = GameServices.GetAnalytics().CreateServerRevenueEvent("GramAnalytics", Mathf.RoundToInt(product.defaultPrice * 100), eventDataMap) as GGAnalytics.SDK.Event;
			string json = JsonConvert.SerializeObject(analyticsEvent);
			// The serialized revenue event is UTF-8 encoded, Base64 encoded and passed to Verify
			// together with the receipt.
			string signatureBody = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));

			verifier.Verify(receipt, (isVerified, error) => {
				if (isVerified)
				{
					Debug.Log ("Verification successfull.");
					GameServices.GetAnalytics().TrackRevenue(Mathf.RoundToInt(product.defaultPrice * 100), eventDataMap);
				} else
				{
					// A failed first verification is stored with zero tries, so a later Start can
					// retry it.
					AddPendingVerification(new PendingVerification(receiptDict, eventDataMap, Mathf.RoundToInt(product.defaultPrice * 100), 0));
					Debug.LogError($"{error.type} {error.message}");
				}
			}, signatureBody);
		}

		/// <summary>
		/// Rebuilds the receipt and revenue data from a stored entry and verifies it again,
		/// tracking revenue with the stored price, which is already in hundredths.
		/// </summary>
		public override void VerifyPending(PendingVerification verification)
		{
			base.VerifyPending(verification);
			if (verifier == null)
			{
				return;
			}

			Dictionary<string, string> receiptDict = new Dictionary<string, string>
			{
				{"appId", verification.receiptKeyAppid},
				{"bundleId", verification.receiptKeyBundleId},
				{"appVersion", verification.receiptKeyAppversion},
				{"userId", verification.receiptKeyUserId},
				{"productId", verification.receiptKeyProductId},
				{"receipt", verification.receiptKeyReceipt},
				{"signature", verification.receiptKeySignature},
			};
			IReceipt receipt = verifier.createReceiptFromDictionary(receiptDict);
			Dictionary<string, string> eventDataMap = new Dictionary<string, string>
			{
				{"sku", verification.sku},
				{"local_amount", verification.localAmount},
				{"currency", verification.currency},
				{"receipt", verification.receipt},
				{"transactionID", verification.transactionId},
				{"signature", verification.signature}
			};
			GGAnalytics.SDK.Event analyticsEvent = GameServices.GetAnalytics().CreateServerRevenueEvent("GramAnalytics", verification.defaultPrice, eventDataMap) as GGAnalytics.SDK.Event;
			string json = JsonConvert.SerializeObject(analyticsEvent);
			string signatureBody = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));

			verifier.Verify(receipt, (isVerified, error) => {
				if (isVerified)
				{
					GameServices.GetAnalytics().TrackRevenue(verification.defaultPrice, eventDataMap);
				} else
				{
					// Failed entries are re-stored with one more try while the count is below 3.
					// An entry first saved with 0 is retried at 0, 1, 2 and 3; a failure at 3
					// drops it.
					if (verification.numberOfTries < 3)
					{
						AddPendingVerification(new PendingVerification(receiptDict, eventDataMap, verification.defaultPrice, verification.numberOfTries+1));
					}
					Debug.LogError($"{error.type} {error.message}");
				}
			}, signatureBody);
		}
	}

	/// <summary>
	/// Subscribes to the plugin's static consume events just before asking it to consume. After the
	/// first success or failure event it reports once and unsubscribes itself; the handlers do not
	/// check which product the event is for.
	/// </summary>
	class Consume : IStoreRequest
	{
		private Action<bool> callback;
		private string productID;

		public Consume (string productID, Action<bool> consumeCallback)
		{
			this.productID = productID;
			this.callback = consumeCallback;
		}

		public void Execute ()
		{
			GoogleIABManager.consumePurchaseSucceededEvent += onConsume;
			GoogleIABManager.consumePurchaseFailedEvent += onConsumeFailed;
			GoogleIAB.consumeProduct(productID);
		}

		public void Destroy ()
		{
			GoogleIABManager.consumePurchaseSucceededEvent -= onConsume;
			GoogleIABManager.consumePurchaseFailedEvent -= onConsumeFailed;
		}

		private void onConsume(GooglePurchase purchase)
		{
			callback(true);
			Destroy();
		}

		private void onConsumeFailed (string error)
		{
			Debug.Log ("Consume Request: Failed with error: " + error);
			callback(false);
			Destroy();
		}
	}

	/// <summary>
	/// Wraps one plugin purchase and turns its failure response into a StoreError. Unlike Consume,
	/// it does not unsubscribe itself after a result.
	/// </summary>
	class Purchase : IStoreRequest
	{
		Action<GooglePurchase> _successCallback;
		Action<StoreError> _failureCallback;
		Product _product;

		public Purchase (Product product, Action<GooglePurchase> successCallback, Action<StoreError> failureCallback)
		{
			_successCallback = successCallback;
			_failureCallback = failureCallback;
			_product = product;
		}

		public void Execute ()
		{
			GoogleIABManager.purchaseSucceededEvent += onSuccess;
			GoogleIABManager.purchaseFailedEvent += onFail;
			GoogleIAB.purchaseProduct(_product.id);
		}

		public void Destroy ()
		{
			GoogleIABManager.purchaseSucceededEvent -= onSuccess;
			GoogleIABManager.purchaseFailedEvent -= onFail;
		}

		private void onSuccess(GooglePurchase purchase)
		{
			Debug.Log ("Purchase Request: Success: " + _product.id);
			if (_successCallback != null)
			{
				_successCallback(purchase);
			}
		}

		private void onFail (string error, int response)
		{
			Debug.Log ("Purchase Request: Failed: " + error + ", Response: " + response);
			if (_failureCallback != null)
			{
				// A response of -1005 becomes PURCHASE_CANCELLED and 7 becomes ALREADY_OWNED;
				// every other response becomes STORE_ERROR.
				if (response == -1005)
				{
					_failureCallback(StoreError.PURCHASE_CANCELLED);
				}
				else if (response == 7)
				{
					_failureCallback(StoreError.ALREADY_OWNED);
				}
				else
				{
					_failureCallback(StoreError.STORE_ERROR);
				}
			}
		}
	}

	/// <summary>
	/// The callbacks are public fields so FetchProducts can swap them while the query is already
	/// running.
	/// </summary>
	class QueryInventory : IStoreRequest
	{
		public Action failureCallback;
		public Action<GoogleSkuInfo[]> completionCallback;
		public Action<GooglePurchase[]> restoreCallback;
		private string[] _productIDs;

		public QueryInventory (string[] productIDs, Action<GoogleSkuInfo[]> completionCallback, Action<GooglePurchase[]> restoreCallback, Action failureCallback)
		{
			this.completionCallback = completionCallback;
			this.restoreCallback = restoreCallback;
			this.failureCallback = failureCallback;
			_productIDs = productIDs;
		}

		public void Execute ()
		{
			GoogleIABManager.queryInventorySucceededEvent += OnQuerySuccess;
			GoogleIABManager.queryInventoryFailedEvent += OnQueryFail;
			GoogleIAB.queryInventory(_productIDs);
		}

		public void Destroy ()
		{
			GoogleIABManager.queryInventorySucceededEvent -= OnQuerySuccess;
			GoogleIABManager.queryInventoryFailedEvent -= OnQueryFail;
		}

		/// <summary>
		/// Keeps purchases in the Purchased state whose product appears among the returned SKUs.
		/// For example, an owned purchase of a SKU not in the query is left out.
		/// </summary>
		private void OnQuerySuccess (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			List<GooglePurchase> restoredProducts = new List<GooglePurchase>();
			foreach (var purchase in purchases)
			{
				if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					foreach (var sku in skus)
					{
						if (purchase.productId == sku.productId)
						{
							restoredProducts.Add (purchase);
						}
					}
				}
			}

			// Restores are reported before completion, and only when at least one was found.
			if (restoredProducts.Count > 0 && restoreCallback != null)
			{
				restoreCallback(restoredProducts.ToArray());
			}

			if (completionCallback != null)
			{
				completionCallback(skus.ToArray());
			}
		}

		private void OnQueryFail (string error)
		{
			Debug.Log ("Query Inventory Request : Store query failed with error: " + error);
			if (failureCallback != null)
			{
				failureCallback();
			}
		}
	}
}

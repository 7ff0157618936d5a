/*
 * Abstract base for in-app store providers. It keeps the fetched product list, the Config it was
 * built with, and a first-in-first-out queue of IStoreRequest objects, of which only one runs at a
 * time. MakeRequest enqueues a request and starts it when none is running. A subclass must call
 * OnRequestComplete when the running request finishes; that destroys the request and starts the
 * next. The fetching and purchasing flags come from the running request's type, and receipts
 * awaiting verification are kept as a JSON list in the game DB under pendingverification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrataRen;

namespace BrataRen.Framework.Services.StoreSystem
{
    public abstract class IStore : IProvider, IService
    {
        public virtual Product[] products { get; protected set; }
        public virtual bool canMakePurchase { get; protected set; }

        /// <summary>
        /// True once products is non-null, even if the array is empty.
        /// </summary>
        public bool didFetchProducts { get { return products != null; } }
        public bool isFetchingProducts { get { return _currentRequest is QueryInventory; } }
        public bool isPurchasingProduct { get { return _currentRequest is Purchase; } }
        /// <summary>
        /// Always false here, and not virtual, so subclasses cannot change it.
        /// </summary>
        public bool isRestoringPurchases { get { return false; } }

        protected Config config { get; private set; }
        protected Queue<IStoreRequest> _requestQueue = new Queue<IStoreRequest>();
        protected IStoreRequest _currentRequest;

        public IStore(Config config)
        {
            this.config = config;
        }

        public abstract event OnPurchaseProductHandler OnPurchaseProduct;

        public virtual void Awake() { }
        public virtual void Start() { }
        public virtual void Destroy() { }
        public abstract void FetchStoreItem(Action<bool> callback, Action<string> restoreItemCB);
        public abstract void FetchProducts(Action<bool> callback);
        public abstract void RestorePurchases(Action<bool, Product[]> callback);
        public abstract void PurchaseProductWithType(int productType, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback);
        public abstract void PurchaseProductWithID(string productID, Func<Product, bool> confirmCallback, Action<StoreError> failureCallback);

        /// <summary>
        /// Returns the first fetched product of the given type in array order. Returns null when
        /// products have not been fetched or when none match.
        /// </summary>
        public Product? GetProductWithType(int type)
        {
            if (!didFetchProducts)
            {
                return null;
            }

            var matches = products.Where(st => st.type == type);
            if (matches.Count() == 0)
            {
                return null;
            }

            return matches.First();
        }

        public Product? GetProductWithID(string id)
        {
            if (!didFetchProducts)
            {
                return null;
            }

            var matches = products.Where(st => st.id == id);
            if (matches.Count() == 0)
            {
                return null;
            }

            return matches.First();
        }

        protected void MakeRequest(IStoreRequest request)
        {
            _requestQueue.Enqueue(request);

            // If a request is already running, the new one waits in the queue until
            // OnRequestComplete starts it.
            if (_currentRequest == null)
            {
                ExecutePendingRequest();
            }
        }

        protected void ExecutePendingRequest()
        {
            if (_requestQueue.Count == 0)
            {
                return;
            }

            _currentRequest = _requestQueue.Dequeue();
            _currentRequest.Execute();
        }

        /// <summary>
        /// Must be called only while a request is running; with _currentRequest null it throws
        /// NullReferenceException.
        /// </summary>
        protected void OnRequestComplete()
        {
            _currentRequest.Destroy();
            _currentRequest = null;

            ExecutePendingRequest();
        }

        /// <summary>
        /// Drops only the waiting requests. The running request, if any, stays in place and still
        /// needs OnRequestComplete.
        /// </summary>
        protected void ClearQueue()
        {
            _requestQueue.Clear();
        }

        protected List<PendingVerification> GetPendingVerifications()
        {
            var stringList = GameServices.GetDB().GetString("pendingverification", string.Empty);
            if(!stringList.Equals(string.Empty))
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<PendingVerification>>(stringList);
            }

            // Returns null, not an empty list, when nothing has been stored.
            return null;
        }

        protected void AddPendingVerification(PendingVerification verification)
        {
            // Reads the whole stored list, appends one entry and writes it all back. There is no
            // duplicate check, so adding the same verification twice stores it twice.
            var pendingList = GetPendingVerifications();
            if(pendingList == null)
            {
                pendingList = new List<PendingVerification>();
            }

            pendingList.Add(verification);

            GameServices.GetDB().SetString("pendingverification", Newtonsoft.Json.JsonConvert.SerializeObject(pendingList), true);
        }

        public virtual void VerifyPending(PendingVerification verification)
        {
        }
    }
}

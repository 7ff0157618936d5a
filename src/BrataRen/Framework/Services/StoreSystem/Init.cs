/*
 * A store request that starts in-app billing through GoogleIAB with the store key and reports true
 * or false through the callback. Execute subscribes to both billing events before calling init, so
 * the handlers are in place when the reply arrives. They stay attached until Destroy removes them.
 */
using System;
using UnityEngine;
using Prime31;

namespace BrataRen.Framework.Services.StoreSystem
{
	class Init : IStoreRequest
	{
		private string _storeKey;
		private Action<bool> _callback;

		public Init (string storeKey, Action<bool> callback)
		{
			_storeKey = storeKey;
			_callback = callback;
		}

		public void Execute ()
		{
			GoogleIABManager.billingSupportedEvent += OnBillingSupported;
			GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
			GoogleIAB.init(_storeKey);
		}

		public void Destroy ()
		{
			GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
			GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
		}

		private void OnBillingSupported ()
		{
			_callback(true);
		}

		private void OnBillingNotSupported (string error)
		{
			Debug.Log ("Init Request: Billing not supported: " + error);
			_callback(false);
		}
	}
}

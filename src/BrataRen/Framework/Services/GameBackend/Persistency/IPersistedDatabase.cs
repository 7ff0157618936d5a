/*
 * Key-value storage contract on the backend that gets, sets and clears by key, optionally in a
 * named namespace, plus a sync step keyed by a Facebook access token. Every result arrives through
 * success or error callbacks.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Persistency {

	public interface IPersistedDatabase {
		string Namespace {get; set;}

		void GetData(string dataKey, Action<string, string> onSuccess, Action<GameBackendServiceException> onError);
		/// <summary>
		/// With an explicit namespace the success callback receives three strings instead of two.
		/// </summary>
		void GetData(string dataKey, string dataNamespace, Action<string, string, string> onSuccess, Action<GameBackendServiceException> onError);

		void SetData(string dataKey, string dataValue, Action onSuccess, Action<GameBackendServiceException> onError);
		void SetData(string dataKey, string dataValue, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError);

		void ClearData(string dataKey, Action onSuccess, Action<GameBackendServiceException> onError);
		void ClearData(string dataKey, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError);

		void SyncDataWithFacebookAuth(string accessToken, Action<Dictionary<string, string>> onSuccess, Action<GameBackendServiceException> onError);
	}

}

/*
 * Authentication contract whose results arrive through success or error callbacks, with
 * IsAuthenticated reporting the current state.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.Authentication {
	public interface IAuthentication {
		bool IsAuthenticated {get;}

		void Authenticate(Action onSuccess, Action<GameBackendServiceException> onError);

		void IsPlayerActive(Action<bool, string> onSuccess, Action<GameBackendServiceException> onError);
	}
}

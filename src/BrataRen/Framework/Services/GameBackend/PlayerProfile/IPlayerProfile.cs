/*
 * Profile contract that sets the display name, optionally requiring it to be unique, or fetches
 * profile data, with results arriving via callbacks.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend.PlayerProfile {

	public interface IPlayerProfile {
		void SetDisplayName(string displayName, Action onSuccess,  Action<GameBackendServiceException> onError);
		void SetDisplayName(string displayName, bool shouldBeUnique, Action onSuccess,  Action<GameBackendServiceException> onError);
		void GetPlayerProfileData(Action<PlayerProfileData> onSuccess, Action<GameBackendServiceException> onError);
	}

}

using System;

namespace BrataRen.Framework.Services.OFACIntegrationSDK
{
	public interface IOFACIntegrationService : IService
	{
		// onStatus gets "enabled" when the player may make purchases.
		void CheckStatusForClient(Action<string> onStatus, Action onFail);
	}
}

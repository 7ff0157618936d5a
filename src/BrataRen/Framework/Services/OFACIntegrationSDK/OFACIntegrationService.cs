// Stand-in for the sanctions (OFAC) check service: every player is allowed to buy.
using System;

namespace BrataRen.Framework.Services.OFACIntegrationSDK
{
	public class OFACIntegrationService : IOFACIntegrationService
	{
		public void CheckStatusForClient(Action<string> onStatus, Action onFail)
		{
			onStatus("enabled");
		}
	}
}

/*
 * Settings for config and A/B test calls: two endpoints, app version, app and platform ids, and
 * which request kind to make.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public struct ConfigABTestConfig
	{
		public string configEP;
		public string abtestEP;
		public string appVersion;
		public string appId;
		public string platformId;
		public RequestType requestType;
	}
}

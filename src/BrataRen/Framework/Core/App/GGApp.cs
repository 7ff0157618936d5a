// The A/B test server is stood in for: GGApp reads the registration answer from context "ctx/abservice" (RegisterABTest).
using System;
using System.Collections.Generic;
using BrataRen.Framework.ConfigABTest;
using BrataRen.Framework.Core.EventSystem;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.ABTesting;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.DataPolicy;
using BrataRen.Framework.Services.UserService;
using Newtonsoft.Json.Linq;

namespace BrataRen.Framework.Core.App
{
	// Boots the framework: its own services, the A/B registration, the GDPR boot, then
	// "ggapp-init-complete".
	public static class GGApp
	{
		public const string INIT_COMPLETE_EVENT = "ggapp-init-complete";

		public static void Init(GGAppConfig config, Action onComplete)
		{
			var db = new PersistencyService();
			var gdpr = new GDPRClientService();
			ServiceLocator.Instance.LoadServices(new Dictionary<Type, IService>
			{
				{ typeof(IPersistencyService), db },
				{ typeof(IUserService), new UserProvider(db) },
				{ typeof(IAnalytics), new AnalyticsService() },
				{ typeof(IGDPRClientService), gdpr }
			}, null);

			RegisterABTest(config);
			config.onABTestBootFlowCompleted();
			gdpr.Boot();
			EventDispatcher.DispatchEvent(INIT_COMPLETE_EVENT);
			onComplete?.Invoke();
		}

		// No A/B server here: the test is the one put in context "ctx/abservice" under "test", as the
		// server's answer would give it; without one the registration fails.
		private static void RegisterABTest(GGAppConfig config)
		{
			object test = Context.Context.GetInstance().GetData("ctx/abservice", "test");
			if (test == null)
			{
				config.onABRegisterFail(-1, "No A/B test for " + config.appKey);
				return;
			}
			var response = (RegisterSuccessResponse)test;
			config.onABRegisterSuccess(new ABTestInstanceData
			{
				TestKey = response.test_key,
				VariantKey = response.variants.key,
				VariandDataAsDict = (response.variants.data ?? new JObject()).ToObject<Dictionary<string, object>>()
			});
		}
	}
}

/*
 * Registers four named contexts, each through its own ContextBuilder chain that opens the context
 * with BeginContext, adds keyed values with PutData and closes it with EndContext. The last chain
 * calls StoreFactory.LoadAll() while Initialize runs, so store data is loaded at that point and
 * any exception it throws comes out of Initialize.
 */
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.ABTesting;

public static class ContextInitializer {
	public static void Initialize() {
		ContextBuilder.Create()
			.BeginContext("AnalyticsService")
			.PutData("ApplicationId", "YOUR_APPLICATION_ID", false)
			.PutData("AdjustAppToken", "YOUR_ADJUST_APP_TOKEN", false)
			.PutData("AdjustAttributionEventToken", "...", false)
			.PutData("AdjustRevenueEventToken", "...", false)
			.PutData("AdjustCustomEventTokenMap", new Dictionary<string, string>(), false)
			.EndContext();
		ContextBuilder.Create()
			.BeginContext("GDPRClientService")
			.PutData("HashSecretCode", "YOUR_HASH_SECRET_CODE", false)
			.PutData("RollbackTimeScaleValue", 1f, false)
			.EndContext();
		ContextBuilder.Create()
			.BeginContext("ctx/abservice")
			.PutData("testimplementationpolicy", EnumTestImplPolicy.WEAK, false)
			.EndContext();
		ContextBuilder.Create()
			.BeginContext("game_context")
			.PutData("store_data", StoreFactory.LoadAll(), false)
			.EndContext();
	}
}

/*
 * Checks the framework services from a fresh World. Initialize must bring every service up and
 * call back once, a registration answer found in the context must be written to the database, and
 * a value saved with its event raised must outlive an engine reset.
 */
using System.Collections.Generic;
using BrataRen.Framework.ConfigABTest;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.Database;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void InitializeRunsItsCallbackOnceWithEveryServiceReady()
	{
		World.Fresh();
		int calls = 0;
		bool initInside = false;
		// The callback records IsInit, which proves the flag is already set when the callback
		// runs.
		GameServices.Initialize(() => { calls++; initInside = GameServices.IsInit; });

		Assert.Equal(1, calls);
		Assert.True(initInside);
		Assert.NotNull(GameServices.GetDB());
		Assert.NotNull(GameServices.GetAudioService());
		Assert.NotNull(GameServices.GetUserService());
		Assert.NotNull(GameServices.GetAnalytics());
		Assert.NotNull(GameServices.GetNotifications());
		Assert.NotNull(GameServices.GetServerTime());
		Assert.NotNull(GameServices.GetChestService());
		Assert.NotNull(GameServices.GetStore());
		Assert.NotNull(GameServices.GetStoreManager());
		Assert.NotNull(GameServices.GetAds());
		Assert.NotNull(GameServices.GetAdManager());
		Assert.NotNull(GameServices.GetReviewRequestService());
		Assert.NotNull(GameServices.GetOffers());
		Assert.NotNull(GameServices.GetGDPRClientService());
		Assert.False(string.IsNullOrEmpty(GameServices.GetUserService().GetUserID()));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ABRegistrationWritesTheVariantKeysToTheDB()
	{
		World.Fresh();
		// The registration answer is placed in the context before Initialize, so the AB service
		// finds it while starting. The second builder call after Initialize sets that entry to
		// null.
		ContextBuilder.Create()
			.BeginContext("ctx/abservice")
			.PutData("test", new RegisterSuccessResponse {
				test_key = "difficulty_test",
				variants = new Variant { key = "hard", data = JObject.Parse("{\"difficulty\": \"hard\"}") }
			}, false)
			.EndContext();
		GameServices.Initialize(null);
		ContextBuilder.Create().BeginContext("ctx/abservice").PutData("test", null, false).EndContext();

		Assert.Equal("hard", GameServices.GetDB().GetString("difficulty", ""));
		Assert.Equal("difficulty_test", GameServices.GetDB().GetString("abtestkey", ""));
		Assert.Equal("hard", GameServices.GetDB().GetString("abtestvariantkey", ""));
	}

	[Fact]
	public void AValueSetWithThrowEventIsAnnouncedAndSurvivesANewService()
	{
		World.Fresh();
		var changed = new List<object>();
		BrataRen.Framework.Core.EventSystem.EventDispatcher.AddEventListener(PersistencyService.VALUE_CHANGED_EVENT,
			(type, payload) => changed.Add(payload[PersistencyService.PAYLOAD_VALUE]), false);
		new PersistencyService().SetString("trysyncdidiap", "yes", true);
		// The reset lies between the write and the read, so the second service can only answer yes
		// from what the first one stored.
		Engine.Reset();

		Assert.Equal("yes", new PersistencyService().GetString("trysyncdidiap", ""));
		// Exactly one announcement is made, and it carries the stored value.
		Assert.Equal(new object[] { "yes" }, changed);
	}
}

/*
 * Delegate types and a provider contract for A/B tests: callers can subscribe to OnEnterTest,
 * check CanRequestTest, call RequestTest with a completion callback, then read activeTest.
 */
using UnityEngine;
using BrataRen.Framework.Services.Analytics;

using System;
using BrataRen.Framework.Threading;
using Newtonsoft.Json.Linq;
using BrataRen.Framework.ConfigABTest;

namespace BrataRen.Framework.Services.ABTesting
{
	public delegate void TestEntryHandler(GABTest test);
	public delegate bool VariantValidationHandler(JObject variant);
	public delegate bool TestEntryChecker();

	public interface IABTesting : IProvider
	{
		event 	TestEntryHandler	OnEnterTest;
		/// <summary>
		/// Nullable, so check hasActiveTest or HasValue first; reading Value when empty throws
		/// InvalidOperationException.
		/// </summary>
		Nullable<GABTest> 	activeTest 		{ get; }
		bool				hasActiveTest	{ get; }

		bool				CanRequestTest();
		void				RequestTest(Action completionCallback);
	}
}

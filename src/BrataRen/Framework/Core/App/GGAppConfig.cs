/*
 * Settings handed in at app start-up: the app key, plus callbacks for A/B test registration
 * success, registration failure (an int and a string), test exit, the end of the A/B boot flow,
 * and deleting local data. Every field is readonly and set once by the constructor, which checks
 * nothing for null.
 */
using System;
using BrataRen.Framework.Services.ABTesting;

namespace BrataRen.Framework.Core.App
{
	public class GGAppConfig
	{
		public readonly string appKey;
		public readonly Action<ABTestInstanceData> onABRegisterSuccess;
		public readonly Action<int, string> onABRegisterFail;
		public readonly Action<string, string> onABExitTest;
		public readonly Action onABTestBootFlowCompleted;
		public readonly Action deleteDataFromDevice;

		public GGAppConfig(string appKey, Action<ABTestInstanceData> onABRegisterSuccess, Action<int, string> onABRegisterFail,
			Action<string, string> onABExitTest, Action onABTestBootFlowCompleted, Action deleteDataFromDevice)
		{
			this.appKey = appKey;
			this.onABRegisterSuccess = onABRegisterSuccess;
			this.onABRegisterFail = onABRegisterFail;
			this.onABExitTest = onABExitTest;
			this.onABTestBootFlowCompleted = onABTestBootFlowCompleted;
			this.deleteDataFromDevice = deleteDataFromDevice;
		}
	}
}

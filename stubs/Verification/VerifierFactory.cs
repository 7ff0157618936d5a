// Stand-in for the receipt verification library and its server: every receipt is refused.
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.Verification
{
	public static class VerifierFactory
	{
		public static IVerifier create(string platform, CoroutineController.CoroutineContollerImpl coroutineController)
		{
			return new RefusingVerifier(platform);
		}

		private class Receipt : IReceipt
		{
			public Dictionary<string, string> fields;
		}

		private class RefusingVerifier : IVerifier
		{
			private string _platform;

			public RefusingVerifier(string platform)
			{
				_platform = platform;
			}

			public IReceipt createReceiptFromDictionary(Dictionary<string, string> receiptDict)
			{
				return new Receipt { fields = new Dictionary<string, string>(receiptDict) };
			}

			public void Verify(IReceipt receipt, Action<bool, VerificationError> callback, string signatureBody)
			{
				string productId;
				((Receipt)receipt).fields.TryGetValue("productId", out productId);
				callback(false, new VerificationError { type = "verification_refused", message = "No verification server: " + _platform + " receipt for " + productId + " refused." });
			}
		}
	}
}

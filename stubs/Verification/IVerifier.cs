// Stand-in for the receipt verification library's types that the store uses.
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.Verification
{
	public interface IReceipt
	{
	}

	public interface IVerifier
	{
		IReceipt createReceiptFromDictionary(Dictionary<string, string> receiptDict);
		void Verify(IReceipt receipt, Action<bool, VerificationError> callback, string signatureBody);
	}

	public class VerificationError
	{
		public string type;
		public string message;
	}
}

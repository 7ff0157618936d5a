/*
 * Registration reply with a status, a test key, one variant, and start and end times.
 */
using System;

namespace BrataRen.Framework.ConfigABTest
{
	public struct RegisterSuccessResponse
	{
		public string status;
		/// <summary>
		/// Stays DateTime.MinValue when never set, as with start_date.
		/// </summary>
		public DateTime end_date;
		public string test_key;
		public Variant variants;
		public DateTime start_date;
	}
}

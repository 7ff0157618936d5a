/*
 * Request body naming a user, a test key, its variant key and a status.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public struct NotifyRequest
	{
		public string user_id;
		public string test_key;
		public string variant_key;
		public string status;
	}
}

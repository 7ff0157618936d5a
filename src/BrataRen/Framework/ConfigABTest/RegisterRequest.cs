/*
 * Registration body with user_id, app_id, sdk_v, app_v and platform_id strings.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public struct RegisterRequest
	{
		public string user_id;
		public string app_id;
		public string sdk_v;
		public string app_v;
		public string platform_id;
	}
}

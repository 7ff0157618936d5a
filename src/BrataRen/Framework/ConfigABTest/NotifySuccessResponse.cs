/*
 * Reply shape holding only a status string.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public struct NotifySuccessResponse
	{
		public string status;
	}
}

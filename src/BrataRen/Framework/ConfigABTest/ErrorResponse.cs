/*
 * Error reply shape with a message and an error code, both strings.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public struct ErrorResponse 
	{
		public string error;
		public string errorCode;
	}
}

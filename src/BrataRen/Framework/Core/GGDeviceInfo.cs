namespace BrataRen.Framework.Core
{
	public static class GGDeviceInfo
	{
		// The game runs on no iPhone here.
		public static bool IsPhoneX()
		{
			return false;
		}
	}
}

// Stand-in for the device-model check: the game runs on no iPhone here.
namespace BrataRen.Framework.Core
{
	public static class GGDeviceInfo
	{
		public static bool IsPhoneX()
		{
			return false;
		}
	}
}

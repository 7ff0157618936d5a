/*
 * Ad configuration types: enums for the device class, the ad format and the banner placement;
 * string keys for test ads; and AdUnitInfo, which ties a device type and an ad format to an info
 * id and an ad unit id.
 */
namespace BrataRen.Framework.Services.Advertising
{
	public enum AdDeviceType
	{
		MOBILE,
		TABLET
	}

	public enum AdType
	{
		BANNER,
		INTERSTITIAL,
		REWARDED_VIDEO
	}

	public enum BannerPosition
	{
		BottomCenter
	}

	public static class TestAdConfig
	{
		public const string BANNER = "BANNER";
		public const string INTERSTITIAL = "INTERSTITIAL";
		public const string REWARDED_VID = "REWARDED_VID";
	}

	public class AdUnitInfo
	{
		public AdDeviceType deviceType;
		public string infoId;
		public string adUnitId;
		public AdType adType;

		public AdUnitInfo(AdDeviceType deviceType, string infoId, string adUnitId, AdType adType)
		{
			this.deviceType = deviceType;
			this.infoId = infoId;
			this.adUnitId = adUnitId;
			this.adType = adType;
		}
	}
}

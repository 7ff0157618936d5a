/*
 * Provides the ad unit lists for the advertising service: one for normal use and one for Facebook
 * testing. Each list holds phone and tablet entries for rewarded video, interstitial and banner
 * ads. Both getters build a new list on every read, so a caller can change the list it gets
 * without affecting later reads. TestMode is a separate public flag kept alongside the lists.
 */
using System.Collections.Generic;
using BrataRen.Framework.Services.Advertising;

public static class MoPubAdConfig
{
    /// <summary>
    /// The second constructor argument here is a string literal, while FacebookTestIDs takes it
    /// from TestAdConfig constants. Those constants must stay consistent with these literals
    /// wherever entries are looked up by that value.
    /// </summary>
    public static List<AdUnitInfo> IDs
    {
        get
        {
            return new List<AdUnitInfo>
            {
                //phone
                new AdUnitInfo(AdDeviceType.MOBILE, "REWARDED_VID", "YOUR_PHONE_REWARDED_VIDEO_AD_UNIT_ID", AdType.REWARDED_VIDEO),
                new AdUnitInfo(AdDeviceType.MOBILE, "INTERSTITIAL", "YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID", AdType.INTERSTITIAL),
                new AdUnitInfo(AdDeviceType.MOBILE, "BANNER", "YOUR_PHONE_BANNER_AD_UNIT_ID", AdType.BANNER),
                //tablet
                new AdUnitInfo(AdDeviceType.TABLET, "REWARDED_VID", "YOUR_TABLET_REWARDED_VIDEO_AD_UNIT_ID", AdType.REWARDED_VIDEO),
                new AdUnitInfo(AdDeviceType.TABLET, "INTERSTITIAL", "YOUR_TABLET_INTERSTITIAL_AD_UNIT_ID", AdType.INTERSTITIAL),
                new AdUnitInfo(AdDeviceType.TABLET, "BANNER", "YOUR_TABLET_BANNER_AD_UNIT_ID", AdType.BANNER)
            };
        }
    }

    /// <summary>
    /// Covers the same six device and ad type pairs as IDs, but lists banner first instead of
    /// rewarded video.
    /// </summary>
    public static List<AdUnitInfo> FacebookTestIDs
    {
        get
        {
            return new List<AdUnitInfo>
            {
                
                //phone
                new AdUnitInfo(AdDeviceType.MOBILE, TestAdConfig.BANNER, "YOUR_TEST_PHONE_BANNER_AD_UNIT_ID", AdType.BANNER),
                new AdUnitInfo(AdDeviceType.MOBILE, TestAdConfig.INTERSTITIAL, "YOUR_TEST_PHONE_INTERSTITIAL_AD_UNIT_ID", AdType.INTERSTITIAL),
                new AdUnitInfo(AdDeviceType.MOBILE,  TestAdConfig.REWARDED_VID, "YOUR_TEST_PHONE_REWARDED_VIDEO_AD_UNIT_ID", AdType.REWARDED_VIDEO),
                //tablet
                new AdUnitInfo(AdDeviceType.TABLET, TestAdConfig.BANNER, "YOUR_TEST_TABLET_BANNER_AD_UNIT_ID", AdType.BANNER),
                new AdUnitInfo(AdDeviceType.TABLET, TestAdConfig.INTERSTITIAL, "YOUR_TEST_TABLET_INTERSTITIAL_AD_UNIT_ID", AdType.INTERSTITIAL),
                new AdUnitInfo(AdDeviceType.TABLET, TestAdConfig.REWARDED_VID, "YOUR_TEST_TABLET_REWARDED_VIDEO_AD_UNIT_ID", AdType.REWARDED_VIDEO)
            };
        }
    }


    /// <summary>
    /// A public, non-readonly static field, so any code can flip it at runtime; it starts as false.
    /// </summary>
    public static bool TestMode = false;

}

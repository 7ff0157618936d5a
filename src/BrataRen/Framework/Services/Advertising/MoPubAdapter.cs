// Stand-in for the MoPub ad SDK adapter: no ad network behind it, it never shows a banner.
using System.Collections.Generic;
using UnityEngine;
using BrataRen.Framework.Services.Analytics;

namespace BrataRen.Framework.Services.Advertising
{
	public class MoPubAdapter : IAdvertising
	{
		private IAnalytics _analytics;

		public MoPubAdapter(List<AdUnitInfo> adUnits, string bannerInfoId, bool preload, object mediationSettings, object consent, bool testMode)
		{
			Debug.Log("[MoPubAdapter] " + adUnits.Count + " ad units, banner '" + bannerInfoId + "'" + (testMode ? ", test mode" : "") + "; no ad network (stand-in)");
		}

		public void RegisterProvider(IAnalytics analytics)
		{
			_analytics = analytics;
		}

		public void HideBanner()
		{
		}
	}
}

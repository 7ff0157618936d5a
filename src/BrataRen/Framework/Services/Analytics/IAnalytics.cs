/*
 * Analytics environment and event-type enums, plus a provider contract to track events and
 * revenue, build a server revenue event and destroy stored analytics data.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Services.Analytics
{
	public enum Environment
    {
        Sandbox,
        Production
    }

    public enum EventType
    {
        INSTALL,
        LOGIN,
        EVENT,
        REVENUE,
        SERVER_REVENUE
    }

	public interface IAnalytics : IProvider
	{
		object CreateServerRevenueEvent(string i_implementation, int i_amount, Dictionary<string, string> i_parameters = null);
		/// <summary>
		/// Parameters default to null, so implementations must accept a null dictionary.
		/// </summary>
		void TrackRevenue(int amount, Dictionary<string, string> parameters = null);
		void TrackEvent(string eventName, Dictionary<string, string> eventData = null);
		void DestroyAnalyticsData();
	}
}

// Stand-in for the analytics SDK: events are kept in memory and logged; nothing is sent anywhere.
using System.Collections.Generic;
using GGAnalytics.SDK;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Framework.Services.Analytics
{
	public class AnalyticsService : IAnalytics, IService
	{
		private readonly List<Event> events = new List<Event>();

		public void Awake() { }
		public void Start() { }

		// A server revenue event is only built, for the store to sign; it is not tracked.
		public object CreateServerRevenueEvent(string i_implementation, int i_amount, Dictionary<string, string> i_parameters = null)
		{
			return new Event(EventType.SERVER_REVENUE, i_implementation, i_amount, i_parameters);
		}

		public void TrackRevenue(int amount, Dictionary<string, string> parameters = null)
		{
			Track(new Event(EventType.REVENUE, "revenue", amount, parameters));
		}

		public void TrackEvent(string eventName, Dictionary<string, string> eventData = null)
		{
			Track(new Event(EventType.EVENT, eventName, 0, eventData));
		}

		public void DestroyAnalyticsData()
		{
			events.Clear();
		}

		private void Track(Event anEvent)
		{
			events.Add(anEvent);
			Debug.Log("Analytics: " + JsonConvert.SerializeObject(anEvent));
		}
	}
}

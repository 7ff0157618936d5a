// Stand-in for the analytics SDK's event type.
using System.Collections.Generic;
using BrataRen.Framework.Services.Analytics;

namespace GGAnalytics.SDK
{
	/// <summary>
	/// An analytics event: its type, its name, an integer amount and string parameters, all set by
	/// the constructor and left public.
	/// </summary>
	public class Event
	{
		public EventType type;
		public string name;
		public int amount;
		public Dictionary<string, string> parameters;

		public Event(EventType type, string name, int amount, Dictionary<string, string> parameters)
		{
			this.type = type;
			this.name = name;
			this.amount = amount;
			this.parameters = parameters;
		}
	}
}

using System.Collections.Generic;

namespace BrataRen.Framework.Core.EventSystem
{
	public static class EventDispatcher
	{
		public delegate void EventDispatchAction(string eventType, Dictionary<string, object> payload);

		private static readonly Dictionary<string, List<EventDispatchAction>> _listeners = new Dictionary<string, List<EventDispatchAction>>();

		// A unique listener is not added a second time for the same event.
		public static void AddEventListener(string eventType, EventDispatchAction action, bool unique = false)
		{
			List<EventDispatchAction> listeners;
			if (!_listeners.TryGetValue(eventType, out listeners))
			{
				_listeners[eventType] = listeners = new List<EventDispatchAction>();
			}
			if (!unique || !listeners.Contains(action))
			{
				listeners.Add(action);
			}
		}

		public static void RemoveEventListener(string eventType, EventDispatchAction action)
		{
			List<EventDispatchAction> listeners;
			if (_listeners.TryGetValue(eventType, out listeners))
			{
				listeners.Remove(action);
			}
		}

		// Runs over a copy, so a listener may add or remove listeners while it runs.
		public static void DispatchEvent(string eventType, Dictionary<string, object> payload = null)
		{
			List<EventDispatchAction> listeners;
			if (_listeners.TryGetValue(eventType, out listeners))
			{
				foreach (var action in listeners.ToArray())
				{
					action(eventType, payload);
				}
			}
		}
	}
}

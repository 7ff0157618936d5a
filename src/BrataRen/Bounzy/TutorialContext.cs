using System.Collections.Generic;

namespace BrataRen.Bounzy
{
	// The triggers that game and menus raise; a tutorial waiting on one starts while it is set.
	public class TutorialContext
	{
		private readonly HashSet<string> triggers = new HashSet<string>();

		public void AddTrigger(string trigger)
		{
			triggers.Add(trigger);
		}

		public void RemoveTrigger(string trigger)
		{
			triggers.Remove(trigger);
		}

		public bool HasTrigger(string trigger)
		{
			return triggers.Contains(trigger);
		}
	}
}

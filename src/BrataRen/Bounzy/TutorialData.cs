namespace BrataRen.Bounzy
{
	// A tutorial from Data/tutorials; type "meta" runs in the main menu, "game" in a match. It
	// starts on its trigger (on its stage, or any stage for 0) after delay seconds, shows its
	// steps (localization terms) and may hand out a power-up ticket.
	public class TutorialData
	{
		public string id;
		public string type;
		public bool isCompleted;
		public string trigger;
		public int stage;
		public float delay;
		public string ticket;
		public string[] steps;
	}
}

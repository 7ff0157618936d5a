namespace BrataRen.Bounzy
{
	// One hero's use in a stage, for the end-of-stage analytics.
	public class HeroUsageData
	{
		public int level;
		public int moves;
		public int hits;
		public int damage;

		public HeroUsageData(int level)
		{
			this.level = level;
		}
	}
}

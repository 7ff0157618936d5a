/*
 * Holds one chest's award stage and its two currency amounts, with a ToString that labels them as
 * gold and diamonds.
 */
namespace BrataRen.Bounzy
{
	public struct ChestData
	{
		public int earnedStage;
		public int softCurrency;
		public int hardCurrency;

		public override string ToString()
		{
			return "stage: " + earnedStage + ", gold: " + softCurrency + ", diamonds: " + hardCurrency;
		}
	}
}

/*
 * The saved form of a chest: the stage it was earned at and its two currency amounts.
 */
namespace BrataRen.Bounzy
{
	public class ChestSaveData
	{
		public int earnedStage;
		public int softCurrency;
		public int hardCurrency;
	}
}

/*
 * Value struct of forge settings: tier, unit power and price, each with a per-level gain, and a
 * level cap.
 */
namespace BrataRen.Bounzy
{	
	public struct ForgeData
	{
		public int currentTier;
		public int unitPower;
		public int unitPowerGainPerLevel;
		public int price;
		public int priceGainPerLevel;
		public int maxLevel;
	};
}

/*
 * Value struct of magic well settings: tier, price and its per-level gain, unlock commander level,
 * onboardLevelDiff and a level cap.
 */
namespace BrataRen.Bounzy
{	
	public struct MagicWellData
	{
		public int currentTier;
		public int price;
		public int priceGainPerLevel;
		public int unlockOnCommanderLevel;
		public int onboardLevelDiff;
		public int maxLevel;
	};
}

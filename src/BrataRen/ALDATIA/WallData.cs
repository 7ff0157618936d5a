/*
 * Value struct of wall settings: tier, health and price, each with a per-level gain, and a level
 * cap.
 */
namespace BrataRen.Bounzy
{	
	public struct WallData
	{
		public int currentTier;
		public int health;
		public int healthPerLevel;
		public int price;
		public int priceGainPerLevel;
		public int maxLevel;
	};
}

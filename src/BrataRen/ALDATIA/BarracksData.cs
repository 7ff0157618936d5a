/*
 * Plain value struct of barracks settings: tier, level and unit caps, levelDiff, and base values
 * with modifier arrays for unlock XP and upgrade cost.
 */
namespace BrataRen.Bounzy
{	
	public struct BarracksData
	{
		public int currentTier;
		public int maxLevel;
		public int maxUnits;
		public int levelDiff;

		public int unlockXPBase;
		public Modifier[] unlockXPModifiers;

		public int upgradeCostBase;
		public Modifier[] upgradeCostModifiers;
	};
}

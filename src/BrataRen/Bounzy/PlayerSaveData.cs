/*
 * A flat snapshot serialized to JSON: player fields first, then the commander's level, experience
 * and building values, then units, tutorials and chests.
 */
namespace BrataRen.Bounzy
{
	// What PlayerUtils.Save writes; PlayerFactory.LoadFromSavedData lays it over the defaults.
	public class PlayerSaveData
	{
		public int stageLevel;
		public int softCurrency;
		public int hardCurrency;
		public int stars;
		public int lastTournamentDay;
		public int highestBadge;
		public int currentTournamentBadge;
		public string tournamentPlayerName;
		public bool didChangePlayerName;
		public int userGainedNewBadge;
		public int currentTournamentEnded;
		public int previousStageIndex;
		public bool didIAP;
		public bool canSeeAds;

		/// <summary>
		/// For the barracks and the magic well only the tier is stored; the forge also keeps its
		/// unit power, and the wall its health.
		/// </summary>
		public int level;
		public int experience;
		public int barracksTier;
		public int forgeTier;
		public int forgeUnitPower;
		public int wallTier;
		public int wallHealth;
		public int magicWellTier;

		/// <summary>
		/// Units keep only their type and id, so their stats come back from defaults when loaded.
		/// </summary>
		public UnitSaveData[] units;
		public TutorialData[] tutorials;
		public ChestSaveData[] chests;
	}
}
